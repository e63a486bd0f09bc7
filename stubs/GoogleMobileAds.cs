// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), which can't be had here: no ads are
// fetched or shown. A request loads an ad while the network has ads to serve (MobileAds.servesAds);
// showing a loaded ad plays it to the end, writes a line to Debug.Log and uses the ad up. As on a
// device, the rewarded callback comes on the SDK's own thread, not on Unity's main thread.
using System;
using System.Threading;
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
	}

	/// <summary>What both kinds of ad share: a request loads one, a show uses it up.</summary>
	public abstract class Ad {
		protected string adUnitId;
		bool loaded;

		protected void Load () {
			loaded = MobileAds.servesAds;
		}

		public bool IsLoaded () {
			return loaded;
		}

		/// <summary>Plays the loaded ad to the end; false when none is loaded.</summary>
		protected bool Play (string kind) {
			if (!loaded)
				return false;
			loaded = false;
			Debug.Log (kind + " " + adUnitId + " shown");
			return true;
		}
	}

	public class RewardBasedVideoAd : Ad {
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd ();
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd (AdRequest request, string adUnitId) {
			this.adUnitId = adUnitId;
			Load ();
		}

		public void Show () {
			if (!Play ("Rewarded video") || OnAdRewarded == null)
				return;
			// The SDK's thread logs what a handler throws and goes on.
			Thread sdk = new Thread (() => {
				try {
					OnAdRewarded (this, new Reward ());
				} catch (Exception e) {
					Debug.LogError (e.Message);
				}
			});
			sdk.Start ();
			sdk.Join ();
		}
	}

	public class InterstitialAd : Ad {
		public InterstitialAd (string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request) {
			Load ();
		}

		public void Show () {
			Play ("Interstitial");
		}
	}
}
