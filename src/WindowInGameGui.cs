/*
 * In-game overlay with two buttons. The pause button pauses into the pause menu and closes the
 * other windows; the purchase button opens the purchase window once the game has paused.
 */
using System.Collections;
using UnityEngine;

public class WindowInGameGui : Window
{
    [SerializeField] private Button pauseButton;
    
    [SerializeField] private Button purchaseButton;

    [SerializeField] private PurchaseButtonController purchaseButtonController;

    protected void Awake()
    {
        pauseButton.OnClicked += OnPauseButtonClicked;
        purchaseButton.OnClicked += OnPurchaseButtonClicked;
    }

    private void OnPauseButtonClicked(Button button)
    {
        GameManager.Instance.PauseAndGoToMenu(MenuManager.MenuState.PauseMenu);
        MenuManager.Instance.CloseAll();
    }

    private void OnPurchaseButtonClicked(Button button)
    {
        StartCoroutine(ShowPurchaseMenuAsync());
    }

    private IEnumerator ShowPurchaseMenuAsync()
    {
        // Waits for the pause coroutine to finish, then flags auto-resume so that WindowPurchase's
        // back button resumes the game.
        yield return StartCoroutine(GameManager.Instance.PauseAsync());

        GameManager.Instance.AutoResumeAfterPause = true;
        MenuManager.Instance.PushWindow(MenuManager.MenuState.Purchase);
    }
    
    protected override void OnShow()
    {
        if (purchaseButton)
        {
            // The purchase button is visible only while the full version is not bought.
            purchaseButton.gameObject.SetActiveRecursively(!PurchaseManager.Instance.IsPurchased);
        }

        if (purchaseButtonController)
        {
            purchaseButtonController.Hide();
        }
    }
}
