/*
 * Speed powerup: it spins and speeds up its animations. When a Player-tagged collider enters, it
 * boosts that player's run speed along speedCurve and despawns itself.
 */
using UnityEngine;
using System.Collections;

public class PowerupSpeed : MonoBehaviour {
	public event System.Action OnPickup;

	[SerializeField]
	private AnimationCurve speedCurve;
	[SerializeField]
	private Transform rotationHelper;
	[SerializeField]
	private Animation[] animations;
	[SerializeField]
	private float animationSpeedMultiplier = 3;
	[SerializeField]
	private float rotationSpeed = 360;

	private void Start() {
		for (int i = 0; i < animations.Length; i++) {
			animations[i][animations[i].clip.name].speed = animationSpeedMultiplier;
		}
	}

	private void Update() {
		rotationHelper.Rotate(rotationSpeed * Time.deltaTime, 0, 0);
	}
	
	private void OnTriggerEnter(Collider other) {
		if (other.tag != "Player") {
			return;
		}
		
		Player player = other.transform.parent.GetComponent<Player>();
		// The boost runs as a coroutine on the player, so Player.Reset's StopAllCoroutines ends
		// it.
		player.StartCoroutine(DoSpeedIncrease(player, speedCurve));

		if (OnPickup != null) {
			OnPickup();
		}

		SingletonBehaviour<SpawnManager>.Instance.Despawn(this.transform);
	}

	private IEnumerator DoSpeedIncrease(Player player, AnimationCurve speedCurve) {
		float timer = 0.0f;
		// Lasts until the curve's last key time. Each frame it sets the speed to the speed at
		// pickup plus the curve value, discarding Player's own gain meanwhile, and the final value
		// set remains.
		float duration = speedCurve.keys[speedCurve.keys.Length - 1].time;
		float baseRunSpeed = player.RunSpeed;
		while(timer <= duration) {
			player.RunSpeed = baseRunSpeed + speedCurve.Evaluate(timer);
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}
}
