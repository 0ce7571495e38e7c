/*
 * Spawns an effect from the "Effects" pool at the powerup's position and rotation whenever it is
 * picked up.
 */
using UnityEngine;

public class PowerupSpeedEffectSpawner : MonoBehaviour {

	[SerializeField]
	private PowerupSpeed powerup;

	[SerializeField]
	private Transform effectPrototype;

	// Use this for initialization
	void Start () {
		powerup.OnPickup += OnPickup;
	}


	private void OnPickup() {
		Transform t = powerup.transform;
		PoolManager.Pools["Effects"].Spawn(effectPrototype, t.position, t.rotation);
	}
}
