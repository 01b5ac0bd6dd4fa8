// Stand-in for the Google Play billing plugin; no store is reached. It answers unpaid: nothing is
// owned unless a test's own call to testPurchase gives it a purchase.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchase {
	public string productId;
}

public class GoogleSkuInfo {
	public string productId;
}

public static class GoogleIAB {
	public static List<GooglePurchase> owned = new List<GooglePurchase> ();

	public static void init (string publicKey) {
	}

	// Answers on a later frame, as the store does.
	public static void queryInventory (string[] skus) {
		Engine.later.Add (() => GoogleIABManager.Answer (skus));
	}

	// Not the plugin's: for a test only, a purchase that the store completes.
	public static void testPurchase (string productId) {
		var p = new GooglePurchase { productId = productId };
		owned.Add (p);
		GoogleIABManager.Bought (p);
	}
}

public static class GoogleIABManager {
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent, queryInventoryFailedEvent, purchaseFailedEvent, consumePurchaseFailedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent, consumePurchaseSucceededEvent;

	internal static void Answer (string[] skus) {
		if (queryInventorySucceededEvent != null)
			queryInventorySucceededEvent (GoogleIAB.owned.ToList (), skus.Select (s => new GoogleSkuInfo { productId = s }).ToList ());
	}

	internal static void Bought (GooglePurchase p) {
		if (purchaseSucceededEvent != null)
			purchaseSucceededEvent (p);
	}
}
