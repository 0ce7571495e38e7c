/*
 * Raises wind particle emission as world speed exceeds the player's default run speed.
 */
using UnityEngine;

public class WindParticleController : MonoBehaviour {

	[SerializeField]
	private Player player;

	[SerializeField]
	private float startEmissionRate = 10;

	[SerializeField]
	private float emissionRateMultiplier = 3;

	private void Update() {
		// Speed 12, default 8: 10+4*3=22.
		particleSystem.emissionRate = startEmissionRate + (Mathf.Abs(SingletonBehaviour<LevelStreamer>.Instance.WorldSpeed) - player.DefaultRunSpeed) * emissionRateMultiplier;
	}
}
