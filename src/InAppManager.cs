/*
 * Static entry point for the full-version unlock. The unlocked state is kept in Preferences under
 * the FULL_VERSION key. FastCheckFullVersion only reads that key, while IsFullVersion also creates
 * the Android billing manager the first time it finds no unlock, so a later inventory query can
 * restore a purchase. A recognized product id runs OnPurchaseFullVersion, which stores the flag,
 * disables ads, reloads emitter sprites, hides the purchase button and returns to the title
 * screen.
 */
using UnityEngine;


public class InAppManager
{
    /// <summary>
    /// Used only as the preferences key for the unlock flag.
    /// </summary>
    public static string FULL_VERSION = "opi34masdf0923sdaf09adfd23jlksf0922";
    public static InAppAndroidManager iInAppAndroidManager;
    
    public InAppManager() {
    }


    public static bool CanMakePayments() {
        return true;
    }

    public static bool FastCheckFullVersion() {
        return Preferences.GetBool(FULL_VERSION, false);
    }

    /// <summary>
    /// Unlike FastCheckFullVersion, a locked result also starts the billing manager, whose
    /// callbacks may unlock the version later; the value returned is still the one read here.
    /// </summary>
    public static bool IsFullVersion() {
        bool full = Preferences.GetBool(FULL_VERSION, false);
        if(!full) {
            CallCheckingIfBilling();
        }
        return full;
    }
    

    public static bool GetFullVersionButtonVisibility() {
        if(Application.isEditor) {
            // In the editor CanMakePayments is skipped; elsewhere it always returns true, so both
            // branches give the same answer.
            return App.app.sage.deployment.hasFullVersion && !IsFullVersion();
        }
        return App.app.sage.deployment.hasFullVersion && !IsFullVersion() && CanMakePayments();
    }

    
  
    
    /// <summary>
    /// Can run more than once, for example when several inventory queries report the same purchase,
    /// and each run repeats every step.
    /// </summary>
    public static void OnPurchaseFullVersion()
    {
        Preferences.SetBool(FULL_VERSION, true);
        AdsTool.DisableAds();
        Emitter.ReloadAllEmittersSprites();
        App.app.SetFullVersionButtonActive(false);
   
        App.app.sage.OnPurchaseFullVersion();
        OneScreen.SetCameraAtScreen(App.screenTitleName);
    }

    internal static string GetFullVersionProductId()
    {
        Build build = GameObject.FindObjectOfType<Build>();
        if(build == null) {
            // With no Build object the id is empty, which then matches only an empty product id in
            // OnPurchaseProductEvent.
            return string.Empty;
        }
        return build.android.fullVersionProductId;
    }

    public static void OnPurchaseProductEvent(string productId)
    {
        if(GetFullVersionProductId().Equals( productId )) {
            OnPurchaseFullVersion();
        }

        // A second, fixed product id also unlocks the full version.
        if("com.raldalor.valtetor.maze.for.kids.product.remove.ads".Equals(productId)) {
            OnPurchaseFullVersion();
        }
    }
    
    public static void CallCheckingIfBilling() {
        if(iInAppAndroidManager != null) {
            return;
        }
        // Created once; later calls return early because the manager already exists.
        iInAppAndroidManager = new InAppAndroidManager();
    }

    internal static void PurchaseProduct()
    {
        string productId = GetFullVersionProductId();
        // Requires CallCheckingIfBilling, usually reached through IsFullVersion, to have run
        // first, since iInAppAndroidManager is otherwise null.
        iInAppAndroidManager.PurchaseProduct(productId);
    }

    internal static void RestoreProducts()
    {
        iInAppAndroidManager.RestoreProducts();
    }
}
