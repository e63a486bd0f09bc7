// Stand-in for the Unity Ads service (UnityEngine.Advertisements), which can't be had here: no ads are
// fetched or shown. Ads are ready while the network has ads to serve (Advertisement.servesAds); a show
// writes a line to Debug.Log and reports Advertisement.result (Finished unless set otherwise).
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		/// <summary>Whether the ad network has ads to serve.</summary>
		public static bool servesAds = true;
		/// <summary>How the next shown ad ends.</summary>
		public static ShowResult result = ShowResult.Finished;

		public static bool IsReady (string placementId = null) {
			return servesAds;
		}

		public static void Show (string placementId = null, ShowOptions showOptions = null) {
			Debug.Log ("Unity Ads video " + (placementId ?? "video") + " shown: " + result);
			if (showOptions != null && showOptions.resultCallback != null)
				showOptions.resultCallback (result);
		}
	}
}
