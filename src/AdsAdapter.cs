/*
 * Requests the level banner once per run, skipping it while PlatformAdapter reports ads removed.
 */
using UnityEngine;

public class AdsAdapter
{

    public static void tryShowBanner() {
        if (isBannerCreated) {
            return;
        }
        if (PlatformAdapter.AdsAreRemoved()) {
            return;
        }
        isBannerCreated = true;
        AdMobManager.createLevelBanner();
    }
    static bool isBannerCreated = false;
}
