/*
 * Static gate in front of the AdmobAd singleton. Banner visibility and disabling are passed
 * straight through, while interstitial loading and showing each happen at most once per run and
 * never once the full version is stored in preferences.
 */
using UnityEngine;

public class AdsTool {
    /// <summary>
    /// Set to true before the show call and never reset here, so every later call to
    /// ShowInterstatialIfAllows does nothing.
    /// </summary>
    public static bool interstitialShowed = false;
    
    public static bool interstitialLoaded = false;
    
    public static void SetBannerVisible(bool visible) {
        if(visible) {
            AdmobAd.Instance().ShowBannerAd();
        }
        else {
            AdmobAd.Instance().HideBannerAd();
        }
    }
    
    public static void DisableAds() {
        AdmobAd.Instance().DisableAd();
    }


    public static void LoadInterstatialIfAllows() {
        if(interstitialLoaded) {
            return;
        }
        if(InAppManager.FastCheckFullVersion()) {
            return;
        }
        // Set before the load request, so this method never retries a load.
        interstitialLoaded = true;
	    AdmobAd.Instance().LoadInterstitialAd(true);
    }
    
    public static void ShowInterstatialIfAllows() {
        if(interstitialShowed) {
            return;
        }       
        if(InAppManager.FastCheckFullVersion()) {
            return;
        }
        interstitialShowed = true;
        AdmobAd.Instance().ShowInterstitialAd();
    }    
}
