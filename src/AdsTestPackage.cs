using UnityEngine;

public class AdsTestPackage : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// OpenURL opens whatever text DMAD returns, in the browser or store.
	/// </summary>
	public void RateUS(){
		Application.OpenURL(DMAD.Instance.ShowRateUs());
	}

	public void MoreFun(){
		Application.OpenURL(DMAD.Instance.ShowMoreFun());
	}
	public void BannerShow(){
		DMAD.Instance.ShowBanner ();
	}
	public void BannerHide(){
		DMAD.Instance.HideBanner ();
	}
	public void showAds(){
		DMAD.Instance.ShowInterstitial ("Ads");
	}
}
