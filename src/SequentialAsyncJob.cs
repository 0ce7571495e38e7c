using UnityEngine;
using System.Collections;

/// <summary>
/// Runs an enumerator as a coroutine on a hidden object that outlives level loads, until killed.
/// </summary>
public class SequentialAsyncJob {
	private static JobRunner runner;

	private bool killed;

	public SequentialAsyncJob(IEnumerator job) {
		if (!runner) {
			GameObject go = new GameObject("SequentialAsyncJob");
			go.hideFlags = HideFlags.HideAndDontSave;
			Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<JobRunner>();
		}
		runner.StartCoroutine(Run(job));
	}

	/// <summary>
	/// The job stops before its next step.
	/// </summary>
	public void Kill() {
		killed = true;
	}

	private IEnumerator Run(IEnumerator job) {
		while (!killed && job.MoveNext()) {
			yield return job.Current;
		}
	}

	private class JobRunner : MonoBehaviour {
	}
}
