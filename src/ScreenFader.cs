/*
 * Fades a full-screen NGUI sprite's alpha to a target over a duration and passes the reached
 * opacity to an optional callback. Fade cancels any fade in progress, so the new one starts from
 * whatever alpha the sprite has reached.
 */
using System;
using System.Collections;
using UnityEngine;

public class ScreenFader : SingletonBehaviour<ScreenFader>
{
    [SerializeField] private UISprite texture;
    
    [SerializeField] private float startOpacity = 1f;

    public void Awake()
    {
        texture.transform.localScale = new Vector3(Screen.width / 64f, Screen.height / 64f);
        texture.alpha = startOpacity;
    }

    public void Fade(float opacity, float duration, Action<float> completionHandler)
    {
        StopAllCoroutines();
        StartCoroutine(FadeAsync(opacity, duration, completionHandler));
    }

    private IEnumerator FadeAsync(float opacity, float duration, Action<float> completionHandler)
    {
        // Rescaled from the screen size on every fade, so the sprite still covers the screen if
        // the resolution has changed.
        texture.transform.localScale = new Vector3(Screen.width / 64f, Screen.height / 64f);
        
        float oldOpacity = texture.alpha;
        float timer = 0;
        float lastTime = Time.realtimeSinceStartup;

        // Real time is used so fades progress while timeScale is zero. A duration of zero skips
        // the loop and snaps to the target.
        while (timer < duration)
        {
            texture.alpha = Mathf.Lerp(oldOpacity, opacity, timer / duration);
            yield return new WaitForEndOfFrame();

            timer += Time.realtimeSinceStartup - lastTime;
            lastTime = Time.realtimeSinceStartup;
        }

        texture.alpha = opacity;
        
        if (completionHandler != null)
        {
            completionHandler(opacity);
        }
    }
}
