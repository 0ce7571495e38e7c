/*
 * Runs the enemy toward a point just in front of its target each frame, turning to face its
 * velocity.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class EnemyRunAtPlayer : Enemy {

	[SerializeField]
	private float runSpeed = 6.0f;
	[SerializeField]
	private float followBreakDistance = 1;

	protected override void OnSpawned() {
		base.OnSpawned();

		// Until the first re-aim, the enemy runs toward negative z.
		lastDirection = Vector3.back;
	}

	void Update () {
		Vector3 vel = CalculateVelocity(runSpeed);
		float angle = Quaternion.LookRotation(vel).eulerAngles.y;

		Character.Move (vel);
		Character.Turn(angle);
	}

	private Vector3 lastDirection;

	private Vector3 CalculateVelocity(float runSpeed) {
		
		Vector3 velocity = lastDirection * runSpeed;
		Transform T = Target.transform;
		Vector3 pos = T.position + Vector3.forward;
		// Re-aim only while ahead in z by over followBreakDistance: target z 10 gives pos.z 11, so
		// at z 13 (2 > 1) it steers; at 11.5 it keeps lastDirection.
		float added = transform.position.z - pos.z;
		if (added > followBreakDistance) {
			Vector3 direction = (pos - transform.position).normalized;
			velocity = direction * runSpeed;
			lastDirection = direction;
		}

		float max = SingletonBehaviour<LevelStreamer>.Instance.SegmentWidth * 0.5f;

		// Width 10 gives max 5: past x 5, rightward motion stops.
		if (transform.position.x > max && velocity.x > 0) 
			velocity.x = 0;
		else if (transform.position.x < -max && velocity.x < 0)
			velocity.x = 0;

		velocity.y = 0;
		return velocity;
	}
}
