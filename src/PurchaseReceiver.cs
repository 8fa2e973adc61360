/*
 * Receives purchase and review callbacks and passes them to purchaseManager. String item names are
 * parsed into PurchaseItems. Enum.Parse is case-sensitive and throws on a name that is not in the
 * enum.
 */
using System;

public class PurchaseReceiver : Singleton<PurchaseReceiver>
{
    public PurchaseManager purchaseManager;
    public void OnPurchaseCompleted(string item)
    {
        Purchased((PurchaseItems)Enum.Parse(typeof(PurchaseItems), item));
    }

    public void Purchased(PurchaseItems item)
    {
        purchaseManager.OnPurchaseCompleted(item);
    }

    public void OnReviewCompleted()
    {
        purchaseManager.OnReviewCompleted();
    }
}
