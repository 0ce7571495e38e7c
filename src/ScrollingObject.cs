/*
 * Moves the object along world forward by the level's world speed, via the transform or, for a
 * dynamic rigidbody, via MovePosition in physics steps.
 */
using UnityEngine;

/// <summary>
/// Constantly scrolls an object by the world speed.
/// </summary>
public class ScrollingObject : MonoBehaviour {
	private bool useRigidbody = false;

	private void Start() {
		// The mode is chosen once, when Start first runs.
		if (rigidbody && !rigidbody.isKinematic) {
			useRigidbody = true;
		} else {
			useRigidbody = false;
		}
	}

	private void Update() {
		if (!useRigidbody) {
			Vector3 direction = Vector3.forward * SingletonBehaviour<LevelStreamer>.Instance.WorldSpeed * Time.deltaTime;
			transform.Translate(direction, Space.World);
		}
	}

	private void FixedUpdate() {
		if (useRigidbody) {
			Vector3 direction = Vector3.forward * SingletonBehaviour<LevelStreamer>.Instance.WorldSpeed * Time.deltaTime;
			rigidbody.MovePosition(transform.position + direction);
		}
	}
}
