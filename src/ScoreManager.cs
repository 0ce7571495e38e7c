using UnityEngine;

/// <summary>
/// Scores the distance run, times a multiplier that every goal raises by one.
/// </summary>
public class ScoreManager : SingletonBehaviour<ScoreManager>
{
    private float score;

    private int multiplier = 1;

    public float Score
    {
        get { return score; }
    }

    public int Multiplier
    {
        get { return multiplier; }
    }

    public void Reset()
    {
        score = 0f;
        multiplier = 1;
    }

    public void OnGoal(Goal goal, Ball ball)
    {
        multiplier++;
    }

    private void Update()
    {
        // The world moves at the runner's speed, so its distance per frame is the distance run.
        score += Mathf.Abs(SingletonBehaviour<LevelStreamer>.Instance.WorldSpeed) * Time.deltaTime * multiplier;
    }
}
