/*
 * Plays random tracks on the required AudioSource and starts another when the current clip has
 * played to its end. It fades the volume between a paused and a full level when GameManager raises
 * its pause and resume events. Awake restores the enabled flag and volume multiplier from
 * PlayerPrefs and OnDestroy writes them back, so both carry across sessions. Pause and Resume each
 * stop any running fade before starting theirs, so the newest call wins.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MusicManager : SingletonBehaviour<MusicManager>
{
    private const string prefsKeyEnabled = "sound_musicEnabled";

    private const string prefsKeyVolume = "sound_musicVolume";
    
    public event Action<string> OnTrackStart;
    
    [SerializeField] private float fullVolume = 0.75f;

    [SerializeField] private float pauseVolume = 0.33f;

    [SerializeField] private float fadeDuration = 1f;

    [SerializeField] private AudioClip[] tracks;

    private bool isPlaying;

    /// <summary>
    /// Scales both fullVolume and pauseVolume; Awake replaces it with the saved value when one
    /// exists.
    /// </summary>
    private float volumeMultiplier = 0.77f;

    private System.Random random;

    /// <summary>
    /// Index of the previous pick, used by GetRandomTrack to avoid playing the same track twice in
    /// a row.
    /// </summary>
    private int lastRandomTrack = 0;

    /// <summary>
    /// Indicates if the music is playing.
    /// </summary>
    public bool IsPlaying
    {
        get { return isPlaying; }
    }

    public float Volume
    {
        get { return volumeMultiplier; }
        set
        {
            volumeMultiplier = value;
            // Applies the new multiplier at the pause level at once, without a fade.
            audio.volume = pauseVolume * volumeMultiplier;
        }
    }

    #region Methods

    /// <summary>
    /// Plays the music.
    /// </summary>
    public void Play()
    {
        isPlaying = true;
        PlayRandomTrack();
    }

    /// <summary>
    /// Stops the music from playing.
    /// Note that music won't be lost when this method is called and can be replayed with Play().
    /// </summary>
    public void Stop()
    {
        isPlaying = false;
        audio.Stop();
    }

    /// <summary>
    /// Pauses the music and lowers its volume.
    /// </summary>
    public void Pause()
    {
        StopAllCoroutines();
        StartCoroutine(PauseAsync());
    }

    private IEnumerator PauseAsync()
    {
        yield return StartCoroutine(SetVolumeAsync(pauseVolume * volumeMultiplier, fadeDuration));    
    }

    /// <summary>
    /// Resumes a paused music and raises its volume.
    /// </summary>
    public void Resume()
    {
        StopAllCoroutines();
        StartCoroutine(ResumeAsync());
    }

    private IEnumerator ResumeAsync()
    {
        yield return StartCoroutine(SetVolumeAsync(fullVolume * volumeMultiplier, fadeDuration));
    }

    private IEnumerator SetVolumeAsync(float volume, float duration)
    {
        float lastVolume = audio.volume;
        float timer = 0;

        float lastTime = Time.realtimeSinceStartup;

        // Elapsed time comes from realtimeSinceStartup, which ignores Time.timeScale, so the fade
        // keeps running while the game is paused. Fading from 0.33 * 0.77 to 0.75 * 0.77 over one
        // second passes about 0.42 at half a second.
        while (timer <= duration)
        {
            audio.volume = Mathf.Lerp(lastVolume, volume, timer / duration);

            timer += Time.realtimeSinceStartup - lastTime;
            lastTime = Time.realtimeSinceStartup;

            yield return new WaitForEndOfFrame();
        }

        // The loop can end just short of the target, so the final volume is set exactly.
        audio.volume = volume;
    }

    #endregion

    #region Unity

    /// <summary>
    /// Initializes the instance.
    /// </summary>
    private void Awake()
    {
        GameManager.Instance.OnPause += Pause;
        GameManager.Instance.OnResume += Resume;

        random = new System.Random();

        // Music is on unless a saved flag of zero or less turns it off.
        isPlaying = true;

        if(PlayerPrefs.HasKey(prefsKeyEnabled))
        {
            if(PlayerPrefs.GetInt(prefsKeyEnabled) <= 0)
            {
                isPlaying = false;
            }
        }

        if(PlayerPrefs.HasKey(prefsKeyVolume))
        {
            volumeMultiplier = PlayerPrefs.GetFloat(prefsKeyVolume);
        }

        // Starts at the paused level; Resume later fades up to the full level.
        audio.volume = pauseVolume * volumeMultiplier;
    }

    private void Start()
    {
        if(!isPlaying)
        {
            return;
        }

        PlayRandomTrack();
    }

    private void OnDestroy()
    {
        PlayerPrefs.SetInt(prefsKeyEnabled, isPlaying ? 1 : 0);
        PlayerPrefs.SetFloat(prefsKeyVolume, volumeMultiplier);
    }

    /// <summary>
    /// Updates state and input.
    /// </summary>
    private void Update()
    {
        if(!isPlaying)
        {
            return;
        }

        // Play next track if current one is over.
        if (audio.clip && audio.time >= audio.clip.length)
        {
            PlayRandomTrack();
        }

        // DEBUG: Pressing N plays a random track.
        if (Input.GetKeyDown(KeyCode.N))
        {
            PlayRandomTrack();
        }
    }

    private void PlayRandomTrack()
    {
        audio.clip = GetRandomTrack(tracks);
        audio.Play();

        if (OnTrackStart != null)
        {
            OnTrackStart(audio.clip.name);
        }
    }

    private AudioClip GetRandomTrack(AudioClip[] tracks)
    {
        // A pick equal to the last one moves to the next index, wrapping around. With three tracks
        // and a last pick of 2, a new pick of 2 becomes 0; with one track the same clip repeats.
        int randomTrack = random.Next(tracks.Length);

        if(randomTrack == lastRandomTrack)
        {
            randomTrack = (randomTrack + 1) % tracks.Length;
        }

        lastRandomTrack = randomTrack;

        return tracks[randomTrack];
    }
    #endregion
}
