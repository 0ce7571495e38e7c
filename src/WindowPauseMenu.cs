/*
 * Pause menu window. Resume resumes the game and switches to the in-game window, and restart
 * restarts it and does the same. Options is pushed on top. Highscores opens the leaderboard
 * through Unity's Social API when the full version is purchased and otherwise pushes the purchase
 * window.
 */
using UnityEngine;

public class WindowPauseMenu : Window
{
    [SerializeField] private Button resumeButton;
    
    [SerializeField] private Button highscoresButton;
    
    [SerializeField] private Button optionsButton;
    
    [SerializeField] private Button restartButton;
    
    [SerializeField] private PurchaseButtonController purchaseButtonController;

    [SerializeField] private GameObject pauseScreen;

    [SerializeField] private GameObject titleScreen;

    protected void Awake()
    {
        resumeButton.OnClicked += OnResumeButtonClicked;
        highscoresButton.OnClicked += OnHighscoresButtonClicked;
        optionsButton.OnClicked += OnOptionsButtonClicked;
        restartButton.OnClicked += OnRestartButtonClicked;
    }

    private void OnResumeButtonClicked(Button button)
    {
        GameManager.Instance.Resume();
        MenuManager.Instance.ChangeWindow(MenuManager.MenuState.InGame);
    }

    private void OnHighscoresButtonClicked(Button button)
    {
        if (PurchaseManager.Instance.IsPurchased)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            MenuManager.Instance.PushWindow(MenuManager.MenuState.Purchase);
        }
    }

    private void OnOptionsButtonClicked(Button button)
    {
        MenuManager.Instance.PushWindow(MenuManager.MenuState.Options);
    }

    private void OnRestartButtonClicked(Button button)
    {
        // Same order as the game-over restart: restart the game first, then change to the in-game
        // window.
        GameManager.Instance.Restart();
        MenuManager.Instance.ChangeWindow(MenuManager.MenuState.InGame);
    }

    protected override void OnShow()
    {
        // Showing the pause menu hides the title screen object.
        titleScreen.SetActiveRecursively(false);
        UpdatePurchaseButton(true);
    }

    /// <summary>
    /// Shows the purchase button controller when activate is true and hides it otherwise; does
    /// nothing when no controller is assigned.
    /// </summary>
    private void UpdatePurchaseButton(bool activate)
    {
        if(purchaseButtonController)
        {
            if(activate)
            {
                purchaseButtonController.Show();
            }
            else
            {
                purchaseButtonController.Hide();
            }
        }
    }
}
