/*
 * Wraps Google Play billing through GoogleIAB for a single full-version product. The constructor
 * subscribes to GoogleIABManager events outside the editor and starts billing with the RSA key
 * from the scene's Build object. Once billing is reported as supported, the full-version button is
 * enabled and the inventory is queried. Purchases in the Purchased state, whether from a completed
 * purchase or an inventory query, go to InAppManager.OnPurchaseProductEvent. A failed purchase
 * triggers another inventory query, so an already-owned product is still recognized.
 */
using System.Collections.Generic;
using UnityEngine;

public class InAppAndroidManager
{
    static string DEVELOPER_PAYLOAD = "remove ads payload"; // this can be anything you want to be returned with the purchase info
    /// <summary>
    /// Static, so every instance shares it; it stays false until billingSupportedEvent fires, and
    /// purchase requests made before then are dropped without a callback.
    /// </summary>
    static bool isBillingSuported;
    bool addedHandlers;

    public InAppAndroidManager() {
        AddEventHandlers();
        // Requires a Build object in the scene, because build.android is read without a null
        // check.
        Build build = GameObject.FindObjectOfType<Build>();
        GoogleIAB.init(build.android.rsaKey);
    }
    
    void AddEventHandlers()
    {
        // In the editor no handlers are attached and addedHandlers stays false, so
        // RemoveEventHandlers does nothing there.
        if(Application.isEditor) {
            return;
        }
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;

        addedHandlers = true;
    }

    public void RemoveEventHandlers()
    {
        if (addedHandlers) {
            GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
            GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        }
    }

    public void RestoreProducts() {
        GoogleIAB.queryInventory(new string[] { InAppManager.GetFullVersionProductId() });
    }
    
    public void SetRestoreButtonInfo(string info) {
    }
    
    public void PurchaseProduct(string productId)
    {
        if(!isBillingSuported) {
            return;
        }
        GoogleIAB.purchaseProduct(productId, DEVELOPER_PAYLOAD );
    }

#region Event handlers

    void billingSupportedEvent()
    {
        isBillingSuported = true;
    	// The purchase button is enabled only after billing support is confirmed, matching the
    	// isBillingSuported guard in PurchaseProduct.
    	App.app.SetFullVersionButtonActive(true);
        GoogleIAB.queryInventory(new string[] { InAppManager.GetFullVersionProductId() });
    }

    void purchaseSucceededEvent( GooglePurchase purchase )
    {
        if(purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased) {
            InAppManager.OnPurchaseProductEvent(purchase.productId);
        }
        
    }

    void purchaseFailedEvent( string error )
    {  
        if(!isBillingSuported) {
            return;
        }
        // Re-querying after a failure lets a product the account already owns unlock the full
        // version through queryInventorySucceededEvent.
        GoogleIAB.queryInventory(new string[] { InAppManager.GetFullVersionProductId() });
    }

    void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
    {
        // Every purchased item is forwarded; OnPurchaseProductEvent decides which product ids
        // unlock anything.
        foreach(GooglePurchase purchase in purchases) {
            if(purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased) {
                InAppManager.OnPurchaseProductEvent(purchase.productId);
            }
        }
    }
#endregion
}
