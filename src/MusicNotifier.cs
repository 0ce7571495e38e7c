/*
 * Slides a track-name banner in whenever MusicManager starts a track. It waits warmupTime seconds,
 * springs to tweenTarget, stays for showTime seconds, then springs back to its starting local
 * position. Timing uses real time, so it also runs while the game is paused.
 */
using System.Collections;
using UnityEngine;

public class MusicNotifier : MonoBehaviour {
	[SerializeField] public UILabel trackLabel;
	[SerializeField] public UILabel trackLabelShadow;
	[SerializeField] public SpringPosition tween;
	[SerializeField] public Vector3 tweenTarget;
	
	private Vector3 defaultPosition;
	
	[SerializeField] public float warmupTime = 1f;
	[SerializeField] public float showTime = 5f;
	
    void Awake ()
	{
		defaultPosition = transform.localPosition;
		
		SingletonBehaviour<MusicManager>.Instance.OnTrackStart += OnTrackStart;
	}
	
	private void OnTrackStart(string track)
	{
		// A new track cancels the previous banner's wait and replaces the label text at once.
		StopAllCoroutines();
		StartCoroutine(ShowTrackNameAsync(track));
	}
	
	private IEnumerator ShowTrackNameAsync(string track)
	{
		trackLabel.text = track;
		trackLabelShadow.text = track;
		
		//wait warmup time to let the song do its thing
		float timer = 0f;
		
		float lastTime = Time.realtimeSinceStartup;
		while (timer <= warmupTime)
		{
			timer += Time.realtimeSinceStartup - lastTime;
			lastTime = Time.realtimeSinceStartup;
			yield return new WaitForEndOfFrame();
		}
		
		// 5 is the spring strength argument of NGUI's SpringPosition.Begin.
		SpringPosition.Begin(gameObject, tweenTarget, 5f);
		
		timer = 0f;
		lastTime = Time.realtimeSinceStartup;
		while (timer <= showTime)
		{
			timer += Time.realtimeSinceStartup - lastTime;
			lastTime = Time.realtimeSinceStartup;
			yield return new WaitForEndOfFrame();
		}
		
		SpringPosition.Begin(gameObject, defaultPosition, 5f);
	}
}
