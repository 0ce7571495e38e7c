/*
 * Runs one player's shot cycle. While no ball is held, Update counts up to ballSpawnDelay and then
 * spawns a pooled ball parented to the spawn point. Shoot, called by input, stores the swipe, and
 * after shotDelay ShootBall releases the ball with an impulse. CalculateShotForce turns the 2D
 * swipe into a flat world direction, can steer it at the best AimTarget found by a sphere cast,
 * and clamps its strength. canShoot marks a held ball, and a fall disables the component until
 * Reset.
 */
using UnityEngine;
using System.Collections.Generic;
using Events = GameplayEvents;

public class BallShotController : MonoBehaviour {
	public delegate void BallHandler(Transform ball);

	public event Events.SpawnHandler OnBallSpawned;
	public event BallHandler OnStartShot;
	public event BallHandler OnShoot;

	[SerializeField]
	private Transform perspective;
	[SerializeField]
	private Character character;
	[SerializeField]
	private Transform ballSpawnPoint;
	[SerializeField]
	private Transform ballPrototype;

	[SerializeField]
	private float shotStrengthMultiplier = 1.0f;
	[SerializeField]
	private float minShotStrength = 2.0f;
	[SerializeField]
	private float ballSpawnDelay = 5.0f;
	[SerializeField]
	private float shotDelay = 0.5f;
	[SerializeField]
	private float maxShotStrength = 10.0f;
	[SerializeField]
	private float horizontalAimModifier = 0.72f;
	[SerializeField]
	private float aimUpModifier = 0.04f;

	private Transform ballTransform;

	private Vector2 localForce;
	private bool canShoot;
	private bool shoot;
	private float ballSpawnTimer;
	private float shotTimer;
	private static int AimAssistLayermask = 0;

	[SerializeField]
	private bool aimAssist = true;
	[SerializeField]
	private float aimAssistDetectionRange = 200.0f;
	[SerializeField]
	private float aimAssistDetectionWidth = 6.0f;
	[SerializeField]
	private float aimAssistMultiplier = 1.0f;

	private Vector3 userAimDirection;
	private Vector3 aimTargetPosition;
	private Vector3 adjustedAimPosition;
	private Vector3 forward, right;

	/// <summary>
	/// Also re-enables the component, which OnFellDown turns off.
	/// </summary>
	public void Reset() {
		canShoot = false;
		shoot = false;
		ballSpawnTimer = 0.0f;
		shotTimer = 0.0f;
		enabled = true;
	}
	
	private void Awake() {
		character.OnFellDown += OnFellDown;
		Reset();

		if (AimAssistLayermask == 0) {
			AimAssistLayermask = ~(Layers.Players | Layers.Ball | Layers.Ground);
		}
	}

	private void Update() {
		if (!canShoot) {
			ballSpawnTimer += Time.deltaTime;
			if (ballSpawnTimer >= ballSpawnDelay) {
				PrepareShot();
				ballSpawnTimer = 0.0f;
			}
		}
		// A shot only fires shotDelay seconds (0.5 by default) after Shoot, and only while the
		// ball is still held.
		if (canShoot && shoot) {
			shotTimer += Time.deltaTime;
			if (shotTimer >= shotDelay) {
				ShootBall(localForce);
				shotTimer = 0.0f;
				shoot = false;
			}
		}
	}

	/// <summary>
	/// Ignored with no ball held; a second call before the delay ends replaces the stored swipe
	/// without restarting shotTimer.
	/// </summary>
	public void Shoot(Vector2 localForce) {
		if (!canShoot) {
			return;
		}
		this.localForce = localForce;
		shoot = true;
		if (OnStartShot != null) {
			OnStartShot(ballTransform);
		}
	}

	public void PrepareShot() {
		if (canShoot) {
			return;
		}
		canShoot = true;
		ballTransform = SpawnBall();
	}

	private Transform SpawnBall() {
		var ball = PoolManager.Pools["Balls"].Spawn(ballPrototype, ballSpawnPoint.position, ballSpawnPoint.rotation);
		ball.parent = ballSpawnPoint;

		if (OnBallSpawned != null) {
			OnBallSpawned(ball);
		}
		return ball;
	}

	private void ShootBall(Vector2 localForce) {
		if (!canShoot) {
			return;
		}

		Vector3 forcePrepared = CalculateShotForce(localForce);

		ballTransform.parent = null;
		
		Ball ball = ballTransform.GetComponent<Ball>();
		ball.SetSimulationActive(true);
		ball.DespawnAfterDelay();

		// just add the velocity of the ball that we already have
		ball.rigidbody.AddForce(forcePrepared + this.character.Velocity * ball.rigidbody.mass, ForceMode.Impulse);

		// Clearing this restarts the spawn timer in Update for the next ball.
		canShoot = false;

		if (OnShoot != null) {
			OnShoot(ballTransform);
		}
	}

	private Vector3 CalculateShotForce(Vector2 localForce) {
		float rawShotStrength = localForce.magnitude;

		forward = Mathx.ProjectOnPlane(perspective.forward, Vector3.up);
		right = Mathx.ProjectOnPlane(perspective.right, Vector3.up);
		Vector3 up = Vector3.up;

		// Swipe x steers sideways at 0.72 weight and swipe y goes forward, both flattened onto the
		// ground plane; e.g. swipe (10, 20) aims along right*7.2 + forward*20 before normalizing.
		userAimDirection = right * (localForce.x * horizontalAimModifier) + forward * localForce.y;
		userAimDirection.Normalize();

		// Swipe length sets the impulse; e.g. a length of 150 with multiplier 1 is clamped to 10,
		// and a length of 1 is raised to 2.
		float shotStrength = Mathf.Clamp(rawShotStrength * shotStrengthMultiplier, minShotStrength, maxShotStrength);

		// Apply aim assist - a manual boundary check for an extended capsule
		if (aimAssist) {
			// The cast starts one unit up and one radius ahead, so its sphere begins just in front
			// of the player.
			RaycastHit[] hits = Physics.SphereCastAll(this.transform.position + up + forward * aimAssistDetectionWidth, aimAssistDetectionWidth, userAimDirection, aimAssistDetectionRange, AimAssistLayermask);
			List<AimTarget> targets = new List<AimTarget>();
			for (int i = 0; i < hits.Length; i++) {
				var hit = hits[i];
				var hitTargets = hit.transform.GetComponentsInChildren<AimTarget>();
				foreach (var aimTarget in hitTargets) {
					if (aimTarget && aimTarget.Priority >= 0.0f) {
						targets.Add(aimTarget);
					}
				}
			}

			float minSqrDist = float.MaxValue;
			AimTarget closestCandidate = null;
			// Scores are squared distance divided by priority, so priority 2 halves a score and
			// priority 0 multiplies it by 10000; e.g. a priority-1 target at 10 m scores 100 and
			// beats a priority-0 one at 5 m, which scores 250000.
			foreach (var target in targets) {
				float sqrDist = (this.transform.position - target.transform.position).sqrMagnitude;
				if (target.Priority == 0) {
					sqrDist *= 10000;
				} else {
					sqrDist *= 1.0f / target.Priority;
				}
				if (sqrDist < minSqrDist) {
					minSqrDist = sqrDist;
					closestCandidate = target;
				}
			}
			if (closestCandidate) {
				Vector3 candidatePos = closestCandidate.transform.position;
				float distance = Vector3.Distance(candidatePos, this.ballSpawnPoint.position);
				Vector3 relativeVelocity = closestCandidate.Velocity;
				
				// Impulse over mass is the launch speed; e.g. strength 10 and mass 0.5 give 20, so
				// a target 40 away is reached in 2 s, and a target moving 3 per second is led by
				// 6.
				float ballSpeed = shotStrength / ballTransform.rigidbody.mass;
				float interceptionTime = distance / ballSpeed;
				Vector3 futureOffset = relativeVelocity.normalized * (relativeVelocity.magnitude * interceptionTime);

				// NOTE: We actually assume our WorldSpeed is zero
				futureOffset *= aimAssistMultiplier;
				
				Vector3 adjustedTarget = candidatePos + futureOffset;
				Vector3 aimDirection = (adjustedTarget - this.ballSpawnPoint.position).normalized;
				// Basically just curve the ball towards the target
				userAimDirection = aimDirection * 0.9f;

				aimTargetPosition = candidatePos;
				adjustedAimPosition = adjustedTarget;
			} else {
				// Do nothing, just fire straight
			}
		}

		// add a bit up so the player can really shoot from the hips
		userAimDirection += up * aimUpModifier;

		// The 0.9 scale only lowers the assisted direction's weight against the upward bias before
		// this normalization.
		userAimDirection.Normalize();

		Vector3 shot = userAimDirection * shotStrength;
		// ShootBall later adds the character's full velocity times mass, so this subtraction
		// leaves the character's sideways (x) velocity out of the launch.
		shot -= Vector3.right * this.character.Velocity.x * ballTransform.rigidbody.mass;
		return shot;
	}

	private void OnFellDown() {
		enabled = false;
	}

	private void OnDrawGizmos() {
		Gizmos.color = Color.blue;
		Gizmos.DrawRay(this.transform.position, forward * 2);
		Gizmos.color = Color.red;
		Gizmos.DrawRay(this.transform.position, right * 2);

		Gizmos.color = Color.blue;
		Gizmos.DrawLine(this.ballSpawnPoint.position, aimTargetPosition);
		Gizmos.DrawSphere(aimTargetPosition, 0.25f);

		Gizmos.color = Color.green;
		Gizmos.DrawLine(this.ballSpawnPoint.position, adjustedAimPosition);
		Gizmos.DrawSphere(adjustedAimPosition, 0.25f);
	}
}
