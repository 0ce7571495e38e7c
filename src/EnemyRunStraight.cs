using UnityEngine;

/// <summary>
/// This component will continually move an <see cref="Enemy"/> forward in a straight line.
/// </summary>
[RequireComponent(typeof(Collider))]
public class EnemyRunStraight : Enemy {
	[SerializeField]
	private float runSpeed = 6f;
	
	private void Update() {
		// Speed is in units per second along world back, so the enemy always heads toward negative
		// Z regardless of its spawn facing.
		Vector3 moveDirection = Vector3.back * runSpeed;
		float turnDirection = Quaternion.LookRotation(moveDirection).eulerAngles.y; //euleurAngles.y is for the flat "Spitball" prefab
		
		Character.Move(moveDirection);
        Character.Turn(turnDirection);
	}
}
