/*
 * Runs the round lifecycle and pause state as a singleton. Awake sets frame rate, volume and
 * player input and subscribes to the player's death, and Start keeps time frozen briefly before
 * fading in the main menu. StartRound, StopRound, Pause and Resume move a private state between
 * Running, Over and Paused and raise matching events. Pausing and resuming ramp Time.timeScale in
 * a coroutine timed with real time, so the ramp keeps advancing as the scale nears zero. Pause,
 * PauseSmooth, PauseAndGoToMenu and Resume each stop all coroutines first, so only the latest ramp
 * runs. It also reports session and round times to Lumos and stores a first-play flag in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using LanneRo.LacrosseDodge.Input;

public class GameManager : SingletonBehaviour<GameManager> {
    #region Inspector Variables

    [SerializeField]
    private int targetFrameRate = 60;
    [SerializeField]
    private float defaultVolume = 1f;
    [SerializeField]
    private float pauseTransitionDuration = 0.5f;
	[SerializeField]
	private Player player;

    #endregion

    /// <summary>
    /// PlayerPrefs key for the first-play flag: a stored value above zero means first time, and a
    /// missing key also counts as first time.
    /// </summary>
    private const string prefsKeyIsFirstTimePlaying = "GameManager_IsFirstTimePlaying";
    
    private enum GameState
    {
        Start,
        Over,
        Paused,
        Running
    }

    /// <summary>
    /// Starts as Start, the first enum member, until StartRound sets Running; OnApplicationPause
    /// only acts on Running.
    /// </summary>
    private GameState state;

    private bool isFirstTimePlaying;
    private float roundStartTime;
    private float sessionStartTime;
    private string screenshotFilename = "ldimage.png";

    /// <summary>
    /// Set only when the OS pauses the app during a running round; Resume clears it, and it also
    /// clears autoResumeAfterPause.
    /// </summary>
    private bool isBecomingActive;
    private bool autoResumeAfterPause;
    private bool roundStarted;

    public event System.Action OnRoundStart;
    public event System.Action OnRoundEnd;
    public event System.Action OnPause;
    public event System.Action OnResume;

    public bool IsFirstTimePlaying { get { return isFirstTimePlaying; } }
    public bool IsBecomingActive { get { return isBecomingActive; } }
    public bool AutoResumeAfterPause { get { return autoResumeAfterPause; } set { autoResumeAfterPause = value; } }
    public bool RoundStarted { get { return roundStarted; } set { roundStarted = value; } }

    void Awake()
    {
        Application.targetFrameRate = targetFrameRate;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
        //Initialize overall variables
        player.GetComponent<Health>().OnDeath += OnPlayerDeath;

        InitializePlayer(player);
        SetVolume(defaultVolume);

        //Check if user is opening the game for the first time
        isFirstTimePlaying = true;
        // OnFirstTimePlayHandled stores 0, so every later launch reads false here.
        if (PlayerPrefs.HasKey(prefsKeyIsFirstTimePlaying))
            isFirstTimePlaying = PlayerPrefs.GetInt(prefsKeyIsFirstTimePlaying) > 0;
    }

    void OnEnable()
    {
        // Session time is measured in real time from enable to disable, so it includes stretches
        // where timeScale is 0.
        sessionStartTime = Time.realtimeSinceStartup;
    }

    void OnDisable()
    {
        Lumos.Event("SessionTime", Time.realtimeSinceStartup - sessionStartTime, true);
        // Queued events are sent right away, while the component is being disabled.
        Lumos.instance.SendQueued();
    }

    void OnApplicationPause()
    {
        // Only a running round is paused here; a pause during menus or after game over changes
        // nothing.
        if (state == GameState.Running)
        {
            isBecomingActive = true;
            Pause();
        }
    }

    private static void InitializePlayer(Player player)
    {
        IPlayerInput playerInput;
        // iPhone and Android get PlayerIOSInput; every other platform, the editor included, gets
        // keyboard input.
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.Android:
                playerInput = player.gameObject.AddComponent<PlayerIOSInput>();
                break;
            default:
                playerInput = player.gameObject.AddComponent<PlayerKeyboardInput>();
                break;
        }
        playerInput.Initialize(player);
    }
    
    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        //Pause game while letting everything prepare itself before actual gameplay starts
        Time.timeScale = 0;
        const float preparationDuration = 0.5f;

        // timeScale is 0 here, so scaled time stops and the wait is counted in real time; 0.5 s at
        // 60 fps is about 30 frames.
        float timer = 0f;
        float lastTime = Time.realtimeSinceStartup;
        while (timer < preparationDuration)
        {
            yield return new WaitForEndOfFrame();
            timer += (Time.realtimeSinceStartup - lastTime);
            lastTime = Time.realtimeSinceStartup;
        }

        //Show Main Menu
        SingletonBehaviour<ScreenFader>.Instance.Fade(0, 1, (opacity) =>
        {
            // Runs inside the fader's callback, so the main menu opens and leaderboard login
            // starts only when ScreenFader calls back.
            SingletonBehaviour<MenuManager>.Instance.ChangeWindow(MenuManager.MenuState.MainMenu);
            SingletonBehaviour<LacrosseLeaderboards>.Instance.Login();
        });
    }

    public void Update()
    {
        // android back button
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
        {
            // Escape doubles as the Android back key. During a round it opens the pause menu
            // unless the game is already paused, and outside a round it quits.
            if (roundStarted)
            {
                if (!IsPaused())
                {
                    // go to pause menu
                    PauseAndGoToMenu(MenuManager.MenuState.PauseMenu);
                }
            }
            else
            {
                // quit the application
                Application.Quit();
            }
        }
    }
    
    #region Management Methods

    public void StartRound()
    {
        state = GameState.Running;
        
        roundStarted = true;
        player.Reset();
        
        // Resume ramps timeScale to 1 over pauseTransitionDuration and raises OnResume, so
        // OnResume fires before OnRoundStart.
        Resume();

        // Measured in real time, so the RoundTime that StopRound sends includes paused time.
        roundStartTime = Time.realtimeSinceStartup;
        if (OnRoundStart != null) OnRoundStart();
    }

    public void StopRound()
    {
        state = GameState.Over;

        roundStarted = false;

        float playTime = Time.realtimeSinceStartup - roundStartTime;
        Lumos.Event("RoundTime", playTime, true);

        if (OnRoundEnd != null) OnRoundEnd();
    }

    /// <summary>
    /// The score is reset first. StopRound then raises OnRoundEnd and logs the round time, and
    /// StartRound resets the player and starts a fresh round.
    /// </summary>
    public void Restart()
    {
        SingletonBehaviour<ScoreManager>.Instance.Reset();
        StopRound();
        StartRound();
    }

    /// <summary>
    /// Unlike PauseSmooth, this freezes time at once and shows the pause menu itself; it also
    /// cancels a running time-scale ramp.
    /// </summary>
    public void Pause()
    {
        state = GameState.Paused;
        // Also cancels a pending game-over wait started by OnPlayerDeath.
        StopAllCoroutines();
        Time.timeScale = 0;
        
        SingletonBehaviour<MenuManager>.Instance.ChangeWindow(MenuManager.MenuState.PauseMenu);
        
        if (OnPause != null) OnPause();
    }

    /// <summary>
    /// Ramps timeScale to 0 without showing a menu or raising OnPause. The state becomes Paused at
    /// once, because the coroutine runs up to its first yield inside StartCoroutine.
    /// </summary>
    public void PauseSmooth()
    {
        StopAllCoroutines();
        StartCoroutine(PauseAsync());
    }

    public void PauseAndGoToMenu(MenuManager.MenuState newState)
    {
        StopAllCoroutines();
        StartCoroutine(PauseAndGoToMenuAsync(newState));
    }

    /// <summary>
    /// The window change and OnPause wait for the full ramp to 0. If another pause or resume stops
    /// coroutines first, neither happens.
    /// </summary>
    private IEnumerator PauseAndGoToMenuAsync(MenuManager.MenuState newState)
    {
        yield return StartCoroutine(PauseAsync());

        SingletonBehaviour<MenuManager>.Instance.ChangeWindow(newState);

        if (OnPause != null) OnPause();
    }

    public IEnumerator PauseAsync()
    {
        state = GameState.Paused;
        yield return StartCoroutine(SetTimeScaleAsync(0, pauseTransitionDuration));
    }

    public void Resume()
    {
        state = GameState.Running;
        isBecomingActive = false;
        autoResumeAfterPause = false;

        StopAllCoroutines();
        StartCoroutine(SetTimeScaleAsync(1, pauseTransitionDuration));

        if (OnResume != null) OnResume();
    }

    /// <summary>
    /// Lerps from the timeScale at call time toward the target, counting real time because scaled
    /// time slows as the scale falls. For example, going from 1 to 0 over 0.5 s gives a scale of
    /// 0.5 after 0.25 s of real time. The final assignment lands exactly on the target, and a
    /// duration of 0 or less skips straight to it.
    /// </summary>
    private IEnumerator SetTimeScaleAsync(float timeScale, float duration)
    {
        float oldTimescale = Time.timeScale;
        float timer = 0f;
        float lastTime = Time.realtimeSinceStartup;

        while (timer < duration)
        {
            Time.timeScale = Mathf.Lerp(oldTimescale, timeScale, timer / duration);
            yield return new WaitForEndOfFrame();
            timer += (Time.realtimeSinceStartup - lastTime);
            lastTime = Time.realtimeSinceStartup;
        }

        Time.timeScale = timeScale;
    }

    #endregion

    #region Helper Methods

    public bool IsGameOver()
    {
        return state == GameState.Over;
    }

    public bool IsPaused()
    {
        return state == GameState.Paused;
    }

    public void SetVolume(float volume)
    {
        AudioListener.volume = volume;
    }

    /// <summary>
    /// Called through Health.OnDeath. It ends the round, closes every open window, then after one
    /// second of scaled time pauses and shows the game-over menu.
    /// </summary>
    public void OnPlayerDeath(Health health, Damage damage)
    {
        StopRound();

        SingletonBehaviour<MenuManager>.Instance.CloseAll();
        StartCoroutine(WaitForPlayerDeathAndShowMenu());
    }

    private IEnumerator WaitForPlayerDeathAndShowMenu()
    {
        yield return new WaitForSeconds(1f);
        PauseAndGoToMenu(MenuManager.MenuState.GameOverMenu);
    }

    #endregion Helper Methods

    #region Capture Screen Methods

    public string ScreenshotFilename { get { return screenshotFilename; } }

    public void CaptureScreen()
    {
        // The file name is the same one ScreenshotFilename returns.
        Application.CaptureScreenshot(screenshotFilename);
    }

    #endregion

    #region PlayerPrefs Methods

    /// <summary>
    /// Persists 0, so Awake reads false on later launches.
    /// </summary>
    public void OnFirstTimePlayHandled()
    {
        isFirstTimePlaying = false;
        PlayerPrefs.SetInt(prefsKeyIsFirstTimePlaying, isFirstTimePlaying ? 1 : 0);
    }

    #endregion
}
