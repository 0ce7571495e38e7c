/*
 * Plays a slow-motion dip: the time scale follows a curve from 1 down to 0.6 at the midpoint and
 * back toward 1.
 */
using UnityEngine;
using System.Collections;

public class SlowmotionManager : SingletonBehaviour<SlowmotionManager> {
	
	private static AnimationCurve slowmoCurve = new AnimationCurve(
		new Keyframe(0, 1),
		new Keyframe(0.5f, 0.6f),
		new Keyframe(1f, 1f)
		);
	
	public void TriggerSlowmotion()
	{
		StartCoroutine(DoSlowmotion());
	}
	
	private IEnumerator DoSlowmotion()
	{
		float timer = 0;
		while (timer < 1)
		{
			Time.timeScale = slowmoCurve.Evaluate(timer);
			// The timer advances by scaled deltaTime, so the dip lasts longer than one second of
			// real time.
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}
}
