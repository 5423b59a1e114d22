// Stand-ins for the ads services: the two interfaces of the Google Mobile Ads SDK that
// GoogleMobileAdsDemoHandler implements (the SDK that would hand it purchases is not here), and
// DMAD, the ads service, which logs each request as an "ad:" event and shows nothing.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseResult
    {
        void FinishPurchase();
    }

    public interface IDefaultInAppPurchaseProcessor
    {
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);
        bool IsValidPurchase(string sku);
        string AndroidPublicKey { get; }
    }
}

public class DMAD
{
    public static DMAD Instance { get; } = new DMAD();

    public void ShowBanner() { Engine.Emit("ad: banner"); }

    public void HideBanner() { Engine.Emit("ad: hide banner"); }

    public void ShowInterstitial(string placement) { Engine.Emit("ad: interstitial " + placement); }

    public string ShowRateUs() { return "https://play.google.com/store/apps/details?id=" + Application.identifier; }

    public string ShowMoreFun() { return "https://play.google.com/store/apps/dev?id=0000000000000000000"; }
}
