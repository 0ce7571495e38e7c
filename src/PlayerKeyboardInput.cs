/*
 * Feeds the player from the keyboard axis, with Q and E for dodges and R for a restart, and also
 * turns finger drags into shots or dodges. A drag counts only if swiping was allowed when it began
 * and still is when it ends.
 */
using UnityEngine;
using System.Collections;

public class PlayerKeyboardInput : MonoBehaviour, LanneRo.LacrosseDodge.Input.IPlayerInput {
	private Player player;
	private BallShotController shotController;

	private bool canSwipe = false;
	private bool swipeBegun = false;
	private Vector2 swipeStartPosition;
	[SerializeField]
	private float swipeAngleLimit = 40.0f;
	[SerializeField]
	private float minSwipeDistance = 10.0f;

	[SerializeField]
	private float swipeDelay = 0.1f;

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

	/// <summary>
	/// Must run before Update, which calls player.Move every frame.
	/// </summary>
	public void Initialize(Player player) {
		this.player = player;
		this.shotController = player.GetComponent<BallShotController>();
	}

	private void OnEnable() {
		canSwipe = true;
		FingerGestures.OnFingerMoveBegin += OnFingerMoveBegin;
		FingerGestures.OnFingerMoveEnd += OnFingerMoveEnd;
	}

	private void OnDisable() {
		canSwipe = false;
		FingerGestures.OnFingerMoveBegin -= OnFingerMoveBegin;
		FingerGestures.OnFingerMoveEnd -= OnFingerMoveEnd;
	}

	private void Update() {
		float value = Input.GetAxis("Horizontal");
		player.Move(value);
		if (Input.GetKeyDown(KeyCode.Q)) {
			player.Dodge(Character.Direction.Left);
		}
		if (Input.GetKeyDown(KeyCode.E)) {
			player.Dodge(Character.Direction.Right);
		}
		
		if (Input.GetKeyDown(KeyCode.R)) {
			SingletonBehaviour<GameManager>.Instance.Restart();
		}
	}

	private void OnFingerMoveBegin(int fingerIndex, Vector2 fingerPos) {
		// Recorded at the start so a drag begun during the swipe delay is still dropped if the
		// delay has ended by its release.
		swipeBegun = canSwipe;
		if (!canSwipe) {
			return;
		}
		swipeStartPosition = fingerPos;
	}

	private void OnFingerMoveEnd(int fingerIndex, Vector2 fingerPos) {
		if (!canSwipe || !swipeBegun) {
			return;
		}
		Vector2 pos = fingerPos;
		
		Vector2 swipeDirection = (pos - swipeStartPosition);
		// Note: y is up so that we can align it with the aim direction vector.
		// (x and z are horizontal)
		if (Vector2.Angle(swipeDirection, Vector2.up) < swipeAngleLimit) {
			// Upward drags within 40° of up need a length of at least 10 to shoot; shorter ones do
			// nothing, though the swipe delay still starts.
			if (swipeDirection.magnitude >= minSwipeDistance) {
				shotController.Shoot(swipeDirection);
			}
		} else {
			// Any drag more than 40° from up dodges to the side of its x sign, with zero x going
			// left.
			Character.Direction dodgeDirection = (swipeDirection.x > 0.0f ? Character.Direction.Right : Character.Direction.Left);
			player.Dodge(dodgeDirection);
		}

		// Blocks new swipe begins and ends for swipeDelay seconds, 0.1 by default; a drag begun in
		// that time is ignored when it ends.
		DelaySwipe(swipeDelay);
	}

	private void DelaySwipe(float time) {
		StartCoroutine(DoSwipeDelay(time));
	}

	/// <summary>
	/// Each call ends by allowing swipes again, even if a delay started later is still pending.
	/// </summary>
	private IEnumerator DoSwipeDelay(float time) {
		canSwipe = false;
		yield return new WaitForSeconds(time);
		canSwipe = true;
	}
}
