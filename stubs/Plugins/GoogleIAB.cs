// Stand-in for Prime31 Google In-App Billing (GoogleIAB calls, GoogleIABManager events, GoogleSkuInfo / GooglePurchase records).
// There is no Play Store here: billing starts and lists the products asked for (with no price: none is known here), but no
// purchase is ever paid, so nothing is ever bought.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleSkuInfo
{
	public string productId;
	public string title;
	public string description;
	public string price;
	public string priceCurrencyCode;
	public long priceAmountMicros;
}

public class GooglePurchase
{
	public string productId;
	public string orderId;
	public string signature;
	public string purchaseToken;
	public string developerPayload;
	public string originalJson;
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void billingSupported() {
		if (billingSupportedEvent != null) {
			billingSupportedEvent();
		}
	}

	internal static void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
		if (queryInventorySucceededEvent != null) {
			queryInventorySucceededEvent(purchases, skus);
		}
	}

	internal static void purchaseFailed(string error, int response) {
		if (purchaseFailedEvent != null) {
			purchaseFailedEvent(error, response);
		}
	}

	internal static void consumePurchaseFailed(string error) {
		if (consumePurchaseFailedEvent != null) {
			consumePurchaseFailedEvent(error);
		}
	}
}

public static class GoogleIAB
{
	private const string UNPAID = "payment not made";

	/// <summary>
	/// Play Billing's response code ERROR, given with a failed purchase.
	/// </summary>
	private const int BILLING_RESPONSE_ERROR = 6;

	public static void init(string publicKey) {
		GoogleIABManager.billingSupported();
	}

	/// <summary>
	/// Lists each product asked for, by its id; nothing is owned.
	/// </summary>
	public static void queryInventory(string[] skus) {
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus) {
			infos.Add(new GoogleSkuInfo { productId = sku, title = sku });
		}
		GoogleIABManager.queryInventorySucceeded(new List<GooglePurchase>(), infos);
	}

	public static void purchaseProduct(string sku) {
		Debug.Log("GoogleIAB: purchase of " + sku + " failed, " + UNPAID);
		GoogleIABManager.purchaseFailed(UNPAID, BILLING_RESPONSE_ERROR);
	}

	public static void consumeProduct(string sku) {
		GoogleIABManager.consumePurchaseFailed(UNPAID);
	}
}
