/*
 * Purchase offer window. The purchase button changes to the purchase box window, back pops to the
 * previous window, and the price label shows the full-version price.
 */
using UnityEngine;

public class WindowPurchase : Window
{
    [SerializeField] private Button purchaseButton;

    [SerializeField] private Button backButton;

    [SerializeField] private PurchaseButtonController purchaseButtonController;

    [SerializeField] private UILabel priceLabel;

    private void Awake()
    {
        purchaseButton.OnClicked += OnPurchaseButtonClicked;
        backButton.OnClicked += OnBackButtonClicked;
    }

    private void OnPurchaseButtonClicked(Button button)
    {
        MenuManager.Instance.ChangeWindow(MenuManager.MenuState.PurchaseBox);
    }

    private void OnBackButtonClicked(Button button)
    {
        MenuManager.Instance.PopWindow();

        // WindowInGameGui sets this when it pauses the game to open this window, so leaving
        // resumes play.
        if (GameManager.Instance.AutoResumeAfterPause)
        {
            GameManager.Instance.Resume();
        }
    }

    protected override void OnShow()
    {
        if (purchaseButtonController)
        {
            purchaseButtonController.Hide();
        }

        if(priceLabel)
        {
            // NGUI colour markup wraps the price, with [-] ending the colour.
            priceLabel.text = "[22CC22]" + PurchaseManager.Instance.GetFullVersionPrice() + "[-]";
        }
    }
}
