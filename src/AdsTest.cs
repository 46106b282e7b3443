using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The game's ad glue: the Unity Ads id, AdMob interstitials and the publisher's store page.
/// </summary>
public class AdsTest : MonoBehaviour {

	public static string UnityAdsId = "1234567";
	public static string AdmobInterstitialId = "ca-app-pub-3940256099942544/1033173712";
	public static string PublisherPage = "https://play.google.com/store/apps/dev?id=0000000000000000000";

	public static void LoadAdmobInterstitial(){				//request an interstitial and show it once loaded
		InterstitialAd.Load(AdmobInterstitialId, new AdRequest(), (ad, error) => {
			if (error == null) {
				ad.Show();
			}
		});
	}

	public static void MoreApps(){
		Application.OpenURL(PublisherPage);
	}
}
