// Stand-in for the billing SDK: no store is reached, and every purchase answers unpaid.
public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string id);
    void PurchaseCanceled(string id);
}

public static class PELDERIXInAppPurchases
{
    static bool paidForTest;

    /// <summary>Called by a test alone: the next purchase answers paid.</summary>
    public static void PayNextPurchaseForTest()
    {
        paidForTest = true;
    }

    public static void PurchaseItem(string id, IGSSInAppPurchases listener)
    {
        if (paidForTest)
        {
            paidForTest = false;
            listener.PurchaseSuccessful(id);
        }
        else
        {
            listener.PurchaseCanceled(id);
        }
    }
}
