using UnityEngine;
using System.Collections;

/// <summary>
/// Runs, turns, dodges, body-checks and falls on the scrolling field. The world speed is added to
/// every move, so the player stays in place while the others move against the ground.
/// </summary>
public class Character : MonoBehaviour {
	public enum Direction {
		Left,
		Right
	}

	public event System.Action OnFellDown;

	[SerializeField]
	private float dodgeDistance = 2.0f;
	[SerializeField]
	private float dodgeDuration = 0.25f;
	[SerializeField]
	private float bodyCheckDistance = 1.5f;
	[SerializeField]
	private float bodyCheckDuration = 0.2f;

	private Vector3 velocity;
	private bool fallen;
	private bool stepping;

	/// <summary>
	/// The velocity of the last Move; zero once fallen.
	/// </summary>
	public Vector3 Velocity {
		get {
			return velocity;
		}
	}

	/// <summary>
	/// Standing and still again; the pool calls it through OnSpawned.
	/// </summary>
	public void Reset() {
		StopAllCoroutines();
		fallen = false;
		stepping = false;
		velocity = Vector3.zero;
		transform.rotation = Quaternion.identity;
	}

	private void OnSpawned() {
		Reset();
	}

	public void Move(Vector3 velocity) {
		if (fallen) {
			velocity = Vector3.zero;
		}
		this.velocity = velocity;
		Vector3 scrolling = Vector3.forward * SingletonBehaviour<LevelStreamer>.Instance.WorldSpeed;
		transform.Translate((velocity + scrolling) * Time.deltaTime, Space.World);
	}

	/// <summary>
	/// Sets the yaw in degrees.
	/// </summary>
	public void Turn(float angle) {
		if (fallen) {
			return;
		}
		transform.rotation = Quaternion.Euler(0, angle, 0);
	}

	/// <summary>
	/// A short step across the field, whatever the heading; ignored while another step is under way.
	/// </summary>
	public void Dodge(Direction direction) {
		float side = (direction == Direction.Right ? dodgeDistance : -dodgeDistance);
		Step(Vector3.right * side, dodgeDuration);
	}

	/// <summary>
	/// A short forward lunge.
	/// </summary>
	public void BodyCheck() {
		Step(transform.forward * bodyCheckDistance, bodyCheckDuration);
	}

	public void FallDown() {
		if (fallen) {
			return;
		}
		StopAllCoroutines();
		fallen = true;
		stepping = false;
		velocity = Vector3.zero;
		transform.Rotate(-90, 0, 0);

		if (OnFellDown != null) {
			OnFellDown();
		}
	}

	private void Step(Vector3 offset, float duration) {
		if (fallen || stepping) {
			return;
		}
		StartCoroutine(DoStep(offset, duration));
	}

	private IEnumerator DoStep(Vector3 offset, float duration) {
		stepping = true;
		float timer = 0.0f;
		while (timer < duration) {
			float step = Mathf.Min(Time.deltaTime, duration - timer);
			transform.Translate(offset * (step / duration), Space.World);
			timer += step;
			yield return null;
		}
		stepping = false;
	}
}
