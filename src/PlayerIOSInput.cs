/*
 * Turns device tilt into steering and swipes into shots or dodges for the player given to
 * Initialize, which must be set before Update runs. Tilt is smoothed, then scaled so a set angle
 * gives full input, then clamped and curved. Each swipe is routed by its angle from straight up.
 */
using UnityEngine;

public class PlayerIOSInput : MonoBehaviour, LanneRo.LacrosseDodge.Input.IPlayerInput {
	private Player player;
	private BallShotController shotController;

	private float tiltInputExponent = 1.5f;
	private float tiltAngleRange = 25.0f;
	private float swipeAngleLimit = 65.0f;

	private float tiltValue;
	private static readonly float sqrthalf = Mathf.Sqrt(0.5f);

	private float maxTiltAngle = 25.0f;
	private float tiltDampeningFactor = 0.7f;

	private float lastAccelerationY = 0.0f;

	public Player Player {
		get {
			return player;
		}
		set {
			player = value;
		}
	}

	public BallShotController ShotController {
		get {
			return shotController;
		}
		set {
			shotController = value;
		}
	}

	public void Initialize(Player player) {
		this.player = player;
		this.shotController = player.GetComponent<BallShotController>();
	}
	
	private void OnEnable() {
		FingerGestures.OnSwipe += OnSwipe;
	}

	private void OnDisable() {
		FingerGestures.OnSwipe -= OnSwipe;
	}

	private float GetAccelerationY() {
		return -Input.acceleration.y;
	}

	private void Update() {
		float maxAngleRad = maxTiltAngle * Mathf.Deg2Rad;
		// the inverse of the max value is what's missing to 1	
		float inverseMax = 1.0f / Mathf.Sin(maxAngleRad);

		// Low-pass filter: each frame keeps 70% of the old reading and takes 30% of the new one.
		lastAccelerationY = lastAccelerationY * tiltDampeningFactor + GetAccelerationY() * (1.0f - tiltDampeningFactor);
		// 1 / sin(25°) is about 2.37, so a smoothed reading of 0.2 becomes 0.47, and about 0.32
		// after the 1.5 exponent; readings at or past sin(25°) give full input.
		tiltValue = Mathf.Clamp(lastAccelerationY * inverseMax, -1.0f, 1.0f);

		float input = tiltValue;

		input = ScaleExponentially(input, tiltInputExponent);
		
		player.Move(input);
	}

	private void FinishSwipe(Vector2 swipeDirection) {
		// Note: y is up so that we can align it with the aim direction vector.
		// (x and z are horizontal)
		if (Vector2.Angle(swipeDirection, Vector2.up) < swipeAngleLimit) {
			// Within 65° of up, the raw move vector is the shot and its length sets the strength,
			// e.g. (10, 20) at about 27°; otherwise, e.g. (30, 5) at about 81°, the sign of x
			// picks the dodge side.
			shotController.Shoot(swipeDirection);
		} else {
			Character.Direction dodgeDirection = (swipeDirection.x > 0.0f ? Character.Direction.Right : Character.Direction.Left);
			player.Dodge(dodgeDirection);
		}
	}
	
	private void OnSwipe(Vector2 startPos, FingerGestures.SwipeDirection direction, Vector2 velocity, Vector2 move) {
		FinishSwipe(move);
	}

	private float ScaleExponentially(float value, float exponent) {
		// Keeps the sign, e.g. -0.5 becomes about -0.35.
		return Mathf.Sign(value) * Mathf.Pow(Mathf.Abs(value), exponent);
	}

	// http://feedback.unity3d.com/suggestions/provide-native-support-for-gyroscopes-in-strl?modal=true#comment-51429
	private Quaternion GetCorrectedAttitude(Quaternion attitude) {
		if (Screen.orientation == ScreenOrientation.Portrait) {
			return new Quaternion(0.5f, 0.5f, -0.5f, 0.5f) * attitude * new Quaternion(0f, 0f, 1f, 0f);
		}
		if (Screen.orientation == ScreenOrientation.PortraitUpsideDown) {
			return new Quaternion(0.5f, 0.5f, -0.5f, 0.5f) * attitude * new Quaternion(0f, 0f, 0f, 1f);
		}
		if (Screen.orientation == ScreenOrientation.LandscapeLeft) {
			return new Quaternion(0.5f, 0.5f, -0.5f, 0.5f) * attitude * new Quaternion(0f, 0f, sqrthalf, sqrthalf);
		}
		if (Screen.orientation == ScreenOrientation.LandscapeRight) {
			return new Quaternion(0.5f, 0.5f, -0.5f, 0.5f) * attitude * new Quaternion(0f, 0f, -sqrthalf, sqrthalf);
		}
		return Quaternion.identity;
	}
}
