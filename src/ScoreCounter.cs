/*
 * Redraws the score and multiplier labels from ScoreManager every frame; the score format pads to
 * nine digits in groups, so 12345 shows as 000,012,345 and a multiplier of 3 as 3X.
 */
using UnityEngine;

public class ScoreCounter : MonoBehaviour
{
	[SerializeField]
	private UILabel _scoreLabel;
	[SerializeField]
	private UILabel _multiplierLabel;
	
    private void Update()
    {
        _scoreLabel.text = string.Format("{0:000,000,000}", SingletonBehaviour<ScoreManager>.Instance.Score);
        _multiplierLabel.text = string.Format("{0}X", SingletonBehaviour<ScoreManager>.Instance.Multiplier);
    }
}
