/*
 * Game-over window that captures the screen once after each show and routes its buttons to
 * restart, options, highscores and score posting. Highscores opens the leaderboard only when the
 * full version is purchased; otherwise it pushes the purchase window.
 */
using UnityEngine;

public class WindowGameOverMenu : Window
{
    [SerializeField] private Button restartButton;
    
    [SerializeField] private Button optionsButton;
    
    [SerializeField] private Button highscoresButton;
    
    [SerializeField] private Button tweetButton;
    
    [SerializeField] private Button facebookButton;

    /// <summary>
    /// Starts true so the first LateUpdate captures the screen; OnShow sets it again for later
    /// shows.
    /// </summary>
    private bool takeScreenshot = true;

    protected void Awake()
    {
        optionsButton.OnClicked += OnOptionsButtonClicked;
        restartButton.OnClicked += OnRestartButtonClicked;
        highscoresButton.OnClicked += OnHighscoresButtonClicked;
        tweetButton.OnClicked += OnTweetButtonClicked;
        facebookButton.OnClicked += OnFacebookButtonClicked;
    }

    public void LateUpdate()
    {
        // LateUpdate runs after every Update in the frame. The flag is cleared so only one capture
        // happens per show.
        if(takeScreenshot)
        {
            GameManager.Instance.CaptureScreen();
            takeScreenshot = false;
        }
    }

    private void OnRestartButtonClicked(Button button)
    {
        GameManager.Instance.Restart();
        MenuManager.Instance.ChangeWindow(MenuManager.MenuState.InGame);
    }

    private void OnOptionsButtonClicked(Button button)
    {
        MenuManager.Instance.PushWindow(MenuManager.MenuState.Options);
    }

    private void OnHighscoresButtonClicked(Button button)
    {
        if(PurchaseManager.Instance.IsPurchased)
        {
            LacrosseLeaderboards.Instance.ShowLeaderboardUI();
        }
        else
        {
            MenuManager.Instance.PushWindow(MenuManager.MenuState.Purchase);
        }
    }

    private void OnTweetButtonClicked(Button button)
    {
        LacrosseTwitter.Instance.PostScore(ScoreManager.Instance.Score);
    }

    private void OnFacebookButtonClicked(Button button)
    {
        LacrosseFacebook.Instance.PostScore(ScoreManager.Instance.Score);
    }

    protected override void OnShow()
    {
        takeScreenshot = true;
        
        // The tweet and facebook buttons are hidden each time the window opens.
        tweetButton.gameObject.SetActiveRecursively(false);
        facebookButton.gameObject.SetActiveRecursively(false);
    }
}
