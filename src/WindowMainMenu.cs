/*
 * Main menu window. The resume button starts a round and switches to the in-game window, except on
 * first play, when it pushes the instruction window instead. Highscores opens the leaderboard only
 * for purchased versions and otherwise pushes the purchase window. Options is pushed on top, so
 * back returns here.
 */
using UnityEngine;

public class WindowMainMenu : Window
{
    [SerializeField] private Button resumeButton;
    
    [SerializeField] private Button highscoresButton;
    
    [SerializeField] private Button optionsButton;

    [SerializeField] private PurchaseButtonController purchaseButtonController;

    protected void Awake()
    {
        resumeButton.OnClicked += OnPlayButtonClicked;
        highscoresButton.OnClicked += OnHighscoresButtonClicked;
        optionsButton.OnClicked += OnOptionsButtonClicked;
    }

    private void OnPlayButtonClicked(Button button)
    {
        // No round is started on first play; WindowInstruction's continue button pops back to this
        // menu.
        if(GameManager.Instance.IsFirstTimePlaying)
        {
            MenuManager.Instance.PushWindow(MenuManager.MenuState.Instruction);
        }
        else
        {
            GameManager.Instance.StartRound();
            MenuManager.Instance.ChangeWindow(MenuManager.MenuState.InGame);
        }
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

    private void OnOptionsButtonClicked(Button button)
    {
        MenuManager.Instance.PushWindow(MenuManager.MenuState.Options);
    }

    protected override void OnShow()
    {
        if(purchaseButtonController)
        {
            purchaseButtonController.Show();
        }
    }
}
