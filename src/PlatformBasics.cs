/*
 * Opens store pages by URL: the rating page for the app's bundle identifier and the publisher's
 * list of apps.
 */
using UnityEngine;

public class PlatformBasics {
    public static string publisherWwwLink = "market://search?q=pub:Raldalor+Valtetor";
    
    public static void ShowRatePage() {
        Application.OpenURL("market://details?id=" + App.app.sage.deployment.bundleIdentifier);
    }

    public void DisplayAppStore() {
    }

    public static void ShowMoreApps() {
        Application.OpenURL(publisherWwwLink);
    }
}
