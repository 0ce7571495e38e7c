/*
 * Loops random clips from a list while the object is spawned, waiting each clip's length plus a
 * random gap before the next. The loop lives in a SequentialAsyncJob made on spawn and killed on
 * despawn or on death of the linked Health.
 */
using UnityEngine;
using System.Collections;
using System;

public class RandomSoundTrigger : MonoBehaviour {

	[SerializeField]
	private AudioClip[] clips;

	[SerializeField]
	private Health health;

	[SerializeField]
	private float minTimeBetweenClips = 0.5f;
	[SerializeField]
	private float maxTimeBetweenClips = 2.0f;

	private System.Random random;
	private int lastRandomTrack;
	private SequentialAsyncJob _asyncJob;

	void Awake() {
		random = new System.Random();
		health.OnDeath += OnDeath;
	}

	void OnSpawned() {
		_asyncJob = new SequentialAsyncJob(Run());
	}

	void OnDespawned() {
		if (_asyncJob != null)
			_asyncJob.Kill();
	}

	void OnDeath(Health health, Damage damage) {
		if (_asyncJob != null)
			_asyncJob.Kill();
	}

	IEnumerator Run() {
		while (true)
			yield return StartCoroutine(PlayRandomSound());
	}

	IEnumerator PlayRandomSound() {
		audio.clip = GetRandomTrack(clips);
		audio.Play();
		// A 3s clip with default gaps waits between 3.5 and 5 seconds.
		yield return new WaitForSeconds(audio.clip.length + UnityEngine.Random.Range(minTimeBetweenClips, maxTimeBetweenClips));
	}

	AudioClip GetRandomTrack(AudioClip[] tracks) {
		int index = random.Next(tracks.Length);

		// don't use the same track twice
		if (index == lastRandomTrack)
			index = (index + 1) % tracks.Length;

		lastRandomTrack = index;
		return tracks[index];
	}
}
