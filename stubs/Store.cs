// Stand-in for the store plug-in (Google Play billing): no store is reached. It answers on the
// next frame, with the prices of the listing that the host fills like a store page, and unpaid:
// the player owns nothing and a purchase changes nothing. Only a test may add an owned product.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchase {
	public string productId;
}

public class GoogleSkuInfo {
	public string productId;
	public string price;
}

public static class GoogleIABManager {
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;

	internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
	internal static void InventoryArrived(List<GooglePurchase> p, List<GoogleSkuInfo> s) { queryInventorySucceededEvent?.Invoke(p, s); }

	internal static void Reset() { billingSupportedEvent = null; billingNotSupportedEvent = null; queryInventorySucceededEvent = null; }
}

public static class GoogleIAB {
	// The store page: each product's price.
	public static readonly Dictionary<string, string> listing = new Dictionary<string, string>();
	static readonly List<string> owned = new List<string>();

	public static void init(string publicKey) { Engine.Later(GoogleIABManager.BillingSupported); }

	public static void queryInventory(string[] skus) {
		var purchases = owned.Select(id => new GooglePurchase { productId = id }).ToList();
		var infos = skus.Select(id => new GoogleSkuInfo { productId = id, price = listing.TryGetValue(id, out var p) ? p : "" }).ToList();
		Engine.Later(() => GoogleIABManager.InventoryArrived(purchases, infos));
	}

	public static void purchaseProduct(string sku) { Debug.Log("Store: the purchase of " + sku + " was not paid"); }

	// For tests only: the player owns this product from the next inventory on.
	internal static void AddOwnedProductForTest(string sku) { owned.Add(sku); }

	internal static void Reset() { listing.Clear(); owned.Clear(); GoogleIABManager.Reset(); }
}
