using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Interstitial ads of both scenes. Instance is set when the object wakes, so the other scripts can
/// use it from their Start.
/// </summary>
public class GoogleMobileAdsScript : MonoBehaviour {

	public static GoogleMobileAdsScript Instance;
	public string interstitialID;
	InterstitialAd interstitial;

	void Awake () {
		Instance = this;
	}

	public void RequestInterstitial () {
		interstitial = new InterstitialAd (interstitialID);
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}

	public void ShowInterstitial () {
		if (interstitial != null && interstitial.IsLoaded ())
			interstitial.Show ();
	}
}
