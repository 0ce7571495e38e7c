/*
 * Drives a particle system's size, lifetime and emission from the character's speed every frame.
 * Each value is its base plus the speed above minimumSpeed times a multiplier, clamped between
 * zero and a maximum. Reset puts the base values back and starts the system looping.
 */
using UnityEngine;

public class PowerParticles : MonoBehaviour {

	[SerializeField]
	private float minimumSpeed = 8;
	[SerializeField]
	private float baseStartSize = 0.5f;
	[SerializeField]
	private float startSizeMultiplier = 0.2f;
	[SerializeField]
	private float maxStartsize = 1.5f;
	[SerializeField]
	private Character character;
	[SerializeField]
	private ParticleSystem particles;

	// EMISSION
	[SerializeField]
	private float baseEmissionRate = 40.0f;
	[SerializeField]
	private float maxEmissionRate = 60.0f;
	[SerializeField]
	private float emissionRateMultiplier = 0.0f;

	// LIFETIME
	[SerializeField]
	private float baseLifeTime = 0.5f;
	[SerializeField]
	private float lifeTimeMultiplier = 1.0f;
	[SerializeField]
	private float maxLifeTime = 3.0f;

	public void Reset() {
		particles.startSize = baseStartSize;
		particles.startLifetime = baseLifeTime;
		particles.emissionRate = baseEmissionRate;
		particles.Play();
		particles.loop = true;
	}

	void Update () {
		Vector3 vel = character.Velocity;

		// At speed 10 with defaults, excess is 2: size 0.5+2*0.2=0.9, lifetime 0.5+2*1=2.5,
		// emission stays 40 since its multiplier is 0. Below minimumSpeed values shrink toward the
		// zero clamp.
		particles.startSize = Mathf.Clamp(baseStartSize + 
		                                  ((vel.magnitude - minimumSpeed) * startSizeMultiplier)
		                                  , 0, maxStartsize);

		particles.startLifetime = Mathf.Clamp(baseLifeTime + 
		                                  ((vel.magnitude - minimumSpeed) * lifeTimeMultiplier)
		                                  , 0, maxLifeTime);
		particles.emissionRate = Mathf.Clamp(baseEmissionRate + 
		                                      ((vel.magnitude - minimumSpeed) * emissionRateMultiplier), 0, maxEmissionRate);

	}
}
