// Stand-in for the AdMob ad plug-in: prints what it would do; nothing is shown.
using System;

/// <summary>
/// One shared instance whose ad calls only print, silent after DisableAd.
/// </summary>
public class AdmobAd {
    static AdmobAd instance;
    bool disabled;

    public static AdmobAd Instance() {
        if (instance == null) instance = new AdmobAd();
        return instance;
    }

    public void LoadInterstitialAd(bool show) { Print("load interstitial"); }
    public void ShowInterstitialAd() { Print("show interstitial"); }
    public void ShowBannerAd() { Print("show banner"); }
    public void HideBannerAd() { Print("hide banner"); }

    public void DisableAd() {
        if (!disabled) Console.WriteLine("[ads] disabled");
        disabled = true;
    }

    public bool IsAdEnabled() { return !disabled; }

    void Print(string what) {
        if (!disabled) Console.WriteLine("[ads] " + what);
    }
}
