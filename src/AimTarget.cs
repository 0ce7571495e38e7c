using UnityEngine;
using Events = GameplayEvents;

public class AimTarget : MonoBehaviour {
	[SerializeField]
	private Health health;
	
	// Higher means more priority, zero is a last resort, negative is ignored
	[SerializeField]
	private float defaultPriority = 1.0f;
	private float priority;
	public float Priority {
		get {
			return priority;
		}
		set {
			priority = value;
		}
	}

	private Vector3 velocity;
	public Vector3 Velocity {
		get {
			return velocity;
		}
	}
	private Vector3 lastPosition;

	private void Start() {
		if (!health) {
			health = GetComponent<Health>();
		}
		if (health) {
			health.OnDeath += OnDeath;
		}
	}

	private void Update() { 
		// A frame with no time passing keeps the last velocity.
		if (Time.deltaTime <= 0.0f) {
			return;
		}
		// Adds the world speed back in, so velocity covers both the target's own motion and the
		// scrolling.
		velocity = ((this.transform.position - lastPosition) / Time.deltaTime) + Vector3.forward * SingletonBehaviour<LevelStreamer>.Instance.WorldSpeed;
		lastPosition = this.transform.position;
	}

	/// <summary>
	/// Pool callback: a reused target gets its default priority back, and its velocity is measured
	/// from where it spawned.
	/// </summary>
	private void OnSpawned() {
		priority = defaultPriority;
		lastPosition = this.transform.position;
	}

	/// <summary>
	/// A dead target stays selectable only as a last resort.
	/// </summary>
	private void OnDeath(Health health, Damage damage) {
		priority = 0.0f;
	}
}
