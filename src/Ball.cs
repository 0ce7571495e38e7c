/*
 * Simulates a pooled ball. It stays parked and kinematic until SetSimulationActive(true). While
 * active, it sweeps raycasts along its velocity each frame so a fast ball cannot skip past
 * colliders, bouncing off solid hits and passing trigger hits on. Every hit, swept or reported by
 * the physics engine, goes through HandleHit, which sends Damage and OnBallHit messages up the
 * struck object's hierarchy. DespawnAfterDelay returns the ball to the "Balls" pool after lifeTime
 * seconds.
 */
using UnityEngine;
using System.Collections;
using Events = GameplayEvents;

[RequireComponent(typeof(SphereCollider), typeof(Rigidbody))]
public class Ball : MonoBehaviour {
	public delegate void BounceHandler(Ball ball, Collider other, Vector3 point, Vector3 normal, Vector3 velocity);
	
	public event Events.SpawnHandler OnSpawn;
	public event BounceHandler OnBounce;

	[SerializeField]
	private float lifeTime = 5.0f;
	[SerializeField]
	private float hitDamage = 100;

	// This takes a value than none of the raycasts used in the loop should ever hit
	private float minimumExtent;

	private static int HitMask = 0;

	// This ball stops simulating once it has hit something, and waits for despawning
	private bool simulate = true;

	/// <summary>
	/// False makes the body kinematic and stops world scrolling; true makes it dynamic from rest,
	/// so a shot's impulse starts from zero velocity. Needs a ScrollingObject on the same object.
	/// </summary>
	public void SetSimulationActive(bool simulate) {
		this.simulate = simulate;

		if (!simulate) {
			rigidbody.isKinematic = true;
			rigidbody.interpolation = RigidbodyInterpolation.None;
			this.GetComponent<ScrollingObject>().enabled = false;
		} else {
			rigidbody.isKinematic = false;
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
			this.GetComponent<ScrollingObject>().enabled = true;
		}
	}

	private void Awake() {
		SphereCollider collider = GetComponent<SphereCollider>();
		// Scaled radius, e.g. radius 0.5 at scale 0.2 gives 0.1; the sweep only runs once a
		// frame's travel reaches this.
		minimumExtent = collider.radius * transform.localScale.x;
		// The mask is shared by all balls and built once; it leaves out balls, powerups, players
		// and managers.
		if (HitMask == 0) {
			HitMask = ~(Layers.Ball | Layers.Powerups | Layers.Players | Layers.Managers);
		}
		SetSimulationActive(false);
	}

	private void OnSpawned() {
		SetSimulationActive(false);

		if (OnSpawn != null) {
			OnSpawn(this.transform);
		}
	}

	private void Update() {
		if (!simulate) {
			return;
		}

		float speed = rigidbody.velocity.magnitude;
		float distance = speed * Time.deltaTime;

		RaycastHit[] hits;
		RaycastComparer comparer = new RaycastComparer();

		// Run a little hit detection loop until the remaining distance is out of our extent
		for (int loop = 0; distance >= minimumExtent && loop <= 3 ; loop++) {
			Debug.DrawRay(this.transform.position, this.rigidbody.velocity * Time.deltaTime, Color.yellow);
			hits = Physics.RaycastAll(this.transform.position, this.rigidbody.velocity.normalized, distance, HitMask);
			if (hits.Length > 0) {
				// RaycastAll returns hits unordered, so they are sorted nearest first; triggers in
				// front of a wall are then handled before the bounce.
				System.Array.Sort(hits, comparer);
				int i = 0;
				
				RaycastHit hit;
				bool abort = false;
				while (i < hits.Length && !abort) {
					hit = hits[i++];
					if (hit.collider.isTrigger) {
						// regular hit
						OnTriggerEnter(hit.collider);
					} else {
						Debug.DrawRay(hit.point, hit.normal, Color.red);
						if (OnBounce != null) {
							OnBounce(this, hit.collider, hit.point, hit.normal, rigidbody.velocity);
						}
						HandleHit(hit.collider);
						rigidbody.isKinematic = true;
						// The ball is placed one extent off the surface, and the reflected
						// velocity, scaled by the material's bounciness, sets the distance for the
						// next pass.
						this.transform.position = hit.point + hit.normal * minimumExtent;
						rigidbody.isKinematic = false;
						this.rigidbody.velocity = Vector3.Reflect(rigidbody.velocity, hit.normal) * collider.material.bounciness;
						speed = rigidbody.velocity.magnitude;
						distance = speed * Time.deltaTime;
						abort = true;
					}
				}
				if (!abort) {
					// Not important, the "real" simulation is done by the collider
					distance = 0.0f;
				}
			} else {
				distance = 0.0f;
			}
		}
	}

	private void OnTriggerEnter(Collider other) {
		if (!simulate) {
			return;
		}
		HandleHit(other);
	}

	private void OnCollisionEnter(Collision collision) {
		if (!simulate) {
			return;
		}

		HandleHit(collision.collider);

		if (OnBounce != null) {
			OnBounce(this, collision.collider, collision.contacts[0].point, collision.contacts[0].normal, collision.relativeVelocity);
		}
	}

	private void HandleHit(Collider collider) {
		Damage damage = new Damage(this.gameObject, hitDamage, DamageType.Physical);
		collider.SendMessageUpwards("Damage", damage, SendMessageOptions.DontRequireReceiver);
		collider.SendMessageUpwards("OnBallHit", this, SendMessageOptions.DontRequireReceiver);
	}

	public void DespawnAfterDelay() {
		StartCoroutine(DespawnAfterDelayAsync());
	}

	/// <summary>
	/// Simulation is switched off before despawning so a reused ball comes back parked.
	/// </summary>
	private IEnumerator DespawnAfterDelayAsync() {
		yield return new WaitForSeconds(lifeTime);
		SetSimulationActive(false);
		PoolManager.Pools["Balls"].Despawn(transform);
	}
}

public class RaycastComparer : System.Collections.Generic.IComparer<RaycastHit> {
	// Compares by distance.
	public int Compare(RaycastHit a, RaycastHit b) {
		return a.distance.CompareTo(b.distance);
	}
}
