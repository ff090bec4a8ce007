/*
 * Holds banner state flags; createLevelBanner has an empty body.
 */
using UnityEngine;

public class AdMobManager {

    public static bool banerCreated = false;
    public static bool isCreatingBaner = false;

    public static void createLevelBanner() {
    }
}
