/*
 * Wraps Android store actions: it opens the rate and publisher pages, starts purchases and reads
 * the stored full-version flag, and that read also creates the in-app manager lazily.
 */
using UnityEngine;

public class PlatformAdapter {
	public static string publisherWwwLink = "market://search?q=pub:Raldalor+Valtetor";
	
	public static void ShowRatePage() {
		Application.OpenURL("market://details?id="+ App.app.sage.deployment.bundleIdentifier);
	}

    public static void ShowMoreApps() {
        Application.OpenURL(publisherWwwLink);
    }
	
	internal static void PurchaseProduct(string productId){
		UnityEngine.Debug.Log("try purchase product: " + productId);
		iInAppAndroidManager.PurchaseProduct(productId);
	}
	

	public static bool AdsAreRemoved() {

        // A false flag makes the billing manager get created, and PurchaseProduct calls into that
        // manager; a true flag skips this.
        var removed = Preferences.GetBool(FULL_VERSION, false);
        if (!removed) {
            CallCheckingIfBilling();
        }
		return removed;

	}
	

	public static void OnPurchaseRemoveAddsEvent (string p)
	{
		// Only the remove-ads product id unlocks the full version; other ids are ignored.
		if (App.app.GetAndroidRemoveAdsProductId().Equals(p))
		{
			App.app.OnPurchaseFullVersion();
		}
	}

    public static string FULL_VERSION = "opi34masdf0923sdaf09adfd23jlksf0922";

    static InAppAndroidManager iInAppAndroidManager;
	
	public static void CallCheckingIfBilling()
	{
		if(iInAppAndroidManager == null){
			iInAppAndroidManager = new InAppAndroidManager();
		}
    }
}
