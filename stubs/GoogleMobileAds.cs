// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), which can't be had here: no ads are
// fetched or shown. A request loads an ad while the network has ads to serve (MobileAds.servesAds);
// showing a loaded ad plays it to the end, writes a line to Debug.Log and uses the ad up.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public static class MobileAds {
		/// <summary>Whether the ad network has ads to serve.</summary>
		public static bool servesAds = true;
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public class Reward : EventArgs {
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	public class RewardBasedVideoAd {
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd ();
		public event EventHandler<Reward> OnAdRewarded;
		string adUnitId;
		bool loaded;

		public void LoadAd (AdRequest request, string adUnitId) {
			this.adUnitId = adUnitId;
			loaded = MobileAds.servesAds;
		}

		public bool IsLoaded () {
			return loaded;
		}

		public void Show () {
			if (!loaded)
				return;
			loaded = false;
			Debug.Log ("Rewarded video " + adUnitId + " played to the end");
			if (OnAdRewarded != null)
				OnAdRewarded (this, new Reward { Type = "coins", Amount = 100 });
		}
	}

	public class InterstitialAd {
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd (string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request) {
			loaded = MobileAds.servesAds;
		}

		public bool IsLoaded () {
			return loaded;
		}

		public void Show () {
			if (!loaded)
				return;
			loaded = false;
			Debug.Log ("Interstitial " + adUnitId + " shown");
		}
	}
}
