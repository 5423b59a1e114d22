/*
 * Handles in-app purchases for Google Mobile Ads. A SKU counts as valid only if it exactly matches
 * an entry in a fixed one-item list, and each completed purchase passed in is finished.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class GoogleMobileAdsDemoHandler : IDefaultInAppPurchaseProcessor
{
    private readonly string[] validSkus = { "android.test.purchased" };

    public void ProcessCompletedInAppPurchase(IInAppPurchaseResult result)
    {
        result.FinishPurchase();
    }

    public bool IsValidPurchase(string sku)
    {
        foreach (string i in this.validSkus)
        {
            if (sku == i)
            {
                return true;
            }
        }

        return false;
    }

    public string AndroidPublicKey
    {
        get { return null; }
    }
}
