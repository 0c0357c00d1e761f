// Stand-ins for the store plugin (IAP) and the ad network (Ads). Neither service is here: every
// purchase calls back unpaid (false), a restore returns no products, and an ad request is only logged.
using System.Collections.Generic;
using UnityEngine;

public static class IAP
{
    public static void purchaseConsumableProduct(string productId, System.Action<bool> completion)
    {
        purchaseNonconsumableProduct(productId, completion);
    }

    public static void purchaseNonconsumableProduct(string productId, System.Action<bool> completion)
    {
        Debug.Log("IAP: no store here, " + productId + " not bought");
        completion(false);
    }

    public static void restoreCompletedTransactions(System.Action<List<string>> completion)
    {
        Debug.Log("IAP: no store here, nothing restored");
        completion(new List<string>());
    }
}

public static class Ads
{
    public static void ShowAd(string placement) { Debug.Log("Ads: no ad network here, ad for " + placement + " requested"); }
    public static void ShowBanner() { Debug.Log("Ads: no ad network here, banner requested"); }
    public static void HideBanner() { }
}
