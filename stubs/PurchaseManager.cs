// Stand-in for the app store's purchase service (no store can be reached here). Nothing is ever
// bought: IsPurchased stays false unless a test sets the private field itself, a purchase answers
// that the store is not available, and the price is unknown.
using System;

public class PurchaseManager : SingletonBehaviour<PurchaseManager>
{
    public enum ErrorCode
    {
        Success,
        StoreNotAvailable
    }

    private bool isPurchased;

    public bool IsPurchased
    {
        get { return isPurchased; }
    }

    public void Purchase(Action<ErrorCode> callback)
    {
        callback(ErrorCode.StoreNotAvailable);
    }

    public string GetMessageForErrorCode(ErrorCode code)
    {
        switch (code)
        {
            case ErrorCode.Success:
                return "Thank you! The full version is unlocked.";
            case ErrorCode.StoreNotAvailable:
            default:
                return "The store is not available.";
        }
    }

    public string GetFullVersionPrice()
    {
        return "Price unknown";
    }
}
