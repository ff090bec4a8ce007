// Stand-in for the Google Play billing plug-in: it answers at once and never sells anything.
using System;
using System.Collections.Generic;

public static class GoogleIAB {
    public static void init(string publicKey) {
        Console.WriteLine("[billing] init");
        // Here billingSupportedEvent fires inside init before it returns, so only handlers added
        // earlier hear it; the real Google Play billing reports setup later, asynchronously.
        GoogleIABManager.BillingSupported();
    }

    /// <summary>Reports no purchases and no sku details.</summary>
    public static void queryInventory(string[] skus) {
        Console.WriteLine("[billing] query inventory: " + string.Join(", ", skus));
        GoogleIABManager.QueryInventorySucceeded(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
    }

    public static void purchaseProduct(string sku, string developerPayload) {
        Console.WriteLine("[billing] purchase " + sku + ": not available");
        GoogleIABManager.PurchaseFailed("purchase not available in this stand-in");
    }
}

public static class GoogleIABManager {
    public static event Action billingSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;

    internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
    internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
    internal static void PurchaseFailed(string error) { purchaseFailedEvent?.Invoke(error); }

    /// <summary>For tests only: reports a completed purchase of productId.</summary>
    public static void ReportPurchaseForTest(string productId) {
        Console.WriteLine("[billing] purchased " + productId);
        purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = productId, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
    }
}

public class GooglePurchase {
    public enum GooglePurchaseState { Purchased }
    public string productId;
    public GooglePurchaseState purchaseState;
}

public class GoogleSkuInfo {
}
