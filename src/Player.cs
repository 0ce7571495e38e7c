/*
 * Drives the runner: input sources call Move and Dodge, and Update steers and pushes a Character
 * forward at a run speed that grows slowly every frame. Death makes the character fall, and Reset
 * returns the player and its parts to the start.
 */
using UnityEngine;

// A player always falls down on death
[RequireComponent(typeof(Collider))]
public class Player : MonoBehaviour {
	[SerializeField]
	private Character character;
	[SerializeField]
	private CharacterAnimator animator;

	[SerializeField]
	private BallShotController shotController;
	[SerializeField]
	private PowerParticles particles;

	[SerializeField]
	private float defaultRunSpeed = 6.0f;
	[SerializeField]
	private float accelerationPerSecond = 0.01f;

	[SerializeField]
	private float maxRunAngle = 35.0f;
	[SerializeField]
	private float rotationSpeed = 5.0f;

	private float inputHorizontal;
	private float lastInput;

	private float runSpeed;

	private Health health;

	public float DefaultRunSpeed {
		get {
			return defaultRunSpeed;
		}
	}

	public float InputHorizontal {
		get {
			return inputHorizontal;
		}
	}

	public float RunSpeed {
		get {
			return runSpeed;
		}
		set {
			runSpeed = value;
		}
	}

	/// <summary>
	/// Also stops coroutines on this object, such as speed powerup boosts.
	/// </summary>
	public void Reset() {
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;

		runSpeed = defaultRunSpeed;

		character.Reset();
		animator.Reset();
		shotController.Reset();
		particles.Reset();
		health.Reset();

		StopAllCoroutines();
	}

	private void Start() {
		health = GetComponent<Health>();
		health.OnDeath += OnDeath;
	}

	private void Update() {
		runSpeed += accelerationPerSecond * Time.deltaTime;

		// Steering eases toward the input; e.g. rotationSpeed 5 at 0.02 s gives a 0.1 step, so
		// input 1 from rest turns by 3.5 degrees with maxRunAngle 35.
		float input = Mathf.Lerp(lastInput, inputHorizontal, rotationSpeed * Time.deltaTime);
		lastInput = input;
		Vector3 baseForce = transform.TransformDirection(Vector3.forward) * runSpeed;
		float turn = input * maxRunAngle;
		
		character.Turn(turn);
		character.Move(baseForce);

		// Input lasts one frame, so sources must call Move every frame.
		inputHorizontal = 0.0f;
	}

	private void OnDeath(Health health, Damage damage) {
		character.FallDown();
	}

	public void Move(float direction) {
		float value = Mathf.Clamp(direction, -1.0f, 1.0f);
		
		inputHorizontal = value;
	}

	public void Dodge(Character.Direction direction) {
		character.Dodge(direction);
	}
}
