/*
 * Loads and shows the interstitial ad at most once each per run, and only while InAppManager
 * reports no full version; each flag is set before its ad call.
 */
using UnityEngine;

public class AdMobTool {

		public static bool interstitialShowed = false;
		public static bool interstitialLoaded = false;

	public static void LoadInterstatialIfAllows() {
		if (!interstitialLoaded && !InAppManager.FastCheckFullVersion ()) {
			interstitialLoaded = true;
			AdmobAd.Instance().LoadInterstitialAd(true);
		}
	}

	public static void ShowInterstatialIfAllows() {
		if (!interstitialShowed && !InAppManager.FastCheckFullVersion ()) {
			interstitialShowed = true;
			AdmobAd.Instance().ShowInterstitialAd();
		}
	}
}
