/*
 * Counts each ball's first hit on a spawned goal, triggering slow motion and OnGoal.
 */
using UnityEngine;
using System.Collections.Generic;
using Events = GameplayEvents;

public class Goal : MonoBehaviour {
	public delegate void GoalHandler(Goal goal, Ball ball);
	public event GoalHandler OnGoal;

	private HashSet<Ball> ballsEntered;

	private void Awake() {
		ballsEntered = new HashSet<Ball>();
	}

	private void OnSpawned() {
		ballsEntered.Clear();
	}

	/// <summary>
	/// Called through the OnBallHit message a Ball sends; repeat hits by the same ball are ignored
	/// until the goal respawns.
	/// </summary>
	public void OnBallHit(Ball ball) {
		if (ballsEntered.Contains(ball)) {
			return;
		}
		ballsEntered.Add(ball);
		
		SingletonBehaviour<SlowmotionManager>.Instance.TriggerSlowmotion();

		if (OnGoal != null) {
			OnGoal(this, ball);
		}
	}
}
