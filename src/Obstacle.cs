/*
 * Sends crash damage up the hierarchy of anything entering its trigger, and despawns through
 * SpawnManager when its own Health dies.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour {
	[SerializeField]
	private float hitDamage = 100;

	private void Start() {
		Health health = GetComponent<Health>();
		if (health) {
			health.OnDeath += OnDeath;
		}
	}

	private void OnDeath(Health health, Damage damage) {
		SingletonBehaviour<SpawnManager>.Instance.Despawn(this.transform);
	}

	private void OnTriggerEnter(Collider other) {
		Damage damage = new Damage(this.gameObject, hitDamage, DamageType.Crash);
		other.SendMessageUpwards("Damage", damage, SendMessageOptions.DontRequireReceiver);
	}
}
