/*
 * Instruction window whose continue button tells GameManager that first-time play was handled,
 * then pops back to the window below. The main menu opens it on first play, and options can open
 * it too.
 */
using UnityEngine;

public class WindowInstruction : Window
{
    [SerializeField] private Button continueButton;
    
    [SerializeField] private PurchaseButtonController purchaseButtonController;

    private void Awake()
    {
        continueButton.OnClicked += OnContinueButtonClicked;
    }

    private void OnContinueButtonClicked(Button button)
    {
        GameManager.Instance.OnFirstTimePlayHandled();
        MenuManager.Instance.PopWindow();
    }
    
    protected override void OnShow()
    {
        if(purchaseButtonController)
        {
            purchaseButtonController.Hide();
        }
    }
}
