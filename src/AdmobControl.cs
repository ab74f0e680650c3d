/*
 * Kept across scenes: requests an interstitial ad and shows it when asked, if it has loaded,
 * then requests the next one.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobControl : MonoBehaviour {
	public static AdmobControl Instance;

	public string InterstitialUnitId;

	private InterstitialAd interstitial;

	void Awake () {
		Instance = this;
		DontDestroyOnLoad(gameObject);
		RequestInterstitial();
	}

	void RequestInterstitial () {
		if (interstitial != null) {
			interstitial.Destroy();
		}
		interstitial = new InterstitialAd(InterstitialUnitId);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public void showInterstitial () {
		if (interstitial.IsLoaded()) {
			interstitial.Show();
			RequestInterstitial();
		}
	}
}
