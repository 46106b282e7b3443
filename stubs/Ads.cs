// Stand-ins for the Unity Ads plug-in (UnityEngine.Advertisements) and the Google Mobile Ads plug-in
// (GoogleMobileAds.Api): ad services are not rebuilt; each call is logged, and an ad is ready once
// the service is initialised or, for AdMob, as soon as it is loaded.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements {

	public static class Advertisement {
		static bool initialized;

		public static void Initialize(string gameId, bool testMode) {
			initialized = true;
			Debug.Log("Advertisement.Initialize(" + gameId + ", testMode " + testMode + ")");
		}
		public static bool isReady(string placementId) { return initialized; }
		public static void Show(string placementId, object options) { Debug.Log("Advertisement.Show"); }
	}
}

namespace GoogleMobileAds.Api {

	public class AdRequest { }

	public class LoadAdError { }

	public class InterstitialAd {
		string adUnitId;

		public static void Load(string adUnitId, AdRequest request, Action<InterstitialAd, LoadAdError> callback) {
			Debug.Log("InterstitialAd.Load(" + adUnitId + ")");
			callback(new InterstitialAd { adUnitId = adUnitId }, null);
		}
		public void Show() { Debug.Log("InterstitialAd.Show(" + adUnitId + ")"); }
	}
}
