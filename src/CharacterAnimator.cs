using UnityEngine;

/// <summary>
/// Plays a character's running animation.
/// </summary>
public class CharacterAnimator : MonoBehaviour {
	[SerializeField]
	private Animation runAnimation;

	/// <summary>
	/// Starts the clip again from its beginning.
	/// </summary>
	public void Reset() {
		runAnimation.Rewind();
		runAnimation.Play();
	}
}
