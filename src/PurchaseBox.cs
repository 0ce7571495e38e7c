/*
 * A Window that starts the in-app purchase on its own: LateUpdate calls PerformPurchase every
 * frame, and the purchasing flag keeps it to one request until the callback clears it. The
 * callback shows a success or failure message box and hooks OnMessageBoxClickedButton, which
 * returns to the pause menu during a round, else to the main menu.
 */
using UnityEngine;

public class PurchaseBox : Window
{
    bool purchasing = false;

    public void LateUpdate()
    {
        PerformPurchase();
    }

    protected override void OnShow ()
    {
        // Cleared on each showing, so reopening the box can start a new request.
        purchasing = false;
		
    }

    public void PerformPurchase()
    {
        if (!purchasing)
        {
            // Once the item is purchased, nothing is requested.
            if (SingletonBehaviour<PurchaseManager>.Instance.IsPurchased == false)
            {
                purchasing = true;

                SingletonBehaviour<PurchaseManager>.Instance.Purchase(delegate(PurchaseManager.ErrorCode success)
                    {
                        if (success == PurchaseManager.ErrorCode.Success)
                        {
                            SingletonBehaviour<MenuManager>.Instance.ShowMessageBox("Purchase Succeeded", SingletonBehaviour<PurchaseManager>.Instance.GetMessageForErrorCode(success));
                        }
                        else
                        {
                            SingletonBehaviour<MenuManager>.Instance.ShowMessageBox("Purchase Failed", SingletonBehaviour<PurchaseManager>.Instance.GetMessageForErrorCode(success));
                        }
                        SingletonBehaviour<MenuManager>.Instance.SetMessageBoxDelegate(OnMessageBoxClickedButton);

                        purchasing = false;
                    });



            }
        }
    }

    public void OnMessageBoxClickedButton()
    {
        SingletonBehaviour<MenuManager>.Instance.SetMessageBoxDelegate(null);
        
        // For example, a purchase started from the pause menu mid-round has RoundStarted true, so
        // the pause menu comes back.
        MenuManager.MenuState newState = MenuManager.MenuState.MainMenu;
        if (SingletonBehaviour<GameManager>.Instance.RoundStarted == true)
        {
            newState = MenuManager.MenuState.PauseMenu;
        }

        SingletonBehaviour<MenuManager>.Instance.ChangeWindow(newState);
    }
}
