// Stand-in for Prime31 Google In-App Billing (GoogleIAB calls, GoogleIABManager events, GoogleSkuInfo / GooglePurchase records).
// There is no Play Store here: billing reports itself unavailable, so nothing is ever bought (unpaid) and no product is listed.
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

	internal static void billingNotSupported(string error) {
		if (billingNotSupportedEvent != null) {
			billingNotSupportedEvent(error);
		}
	}

	internal static void queryInventoryFailed(string error) {
		if (queryInventoryFailedEvent != null) {
			queryInventoryFailedEvent(error);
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
	private const string UNAVAILABLE = "billing unavailable";

	/// <summary>
	/// Play Billing's response code BILLING_UNAVAILABLE, given with a failed purchase.
	/// </summary>
	private const int BILLING_RESPONSE_BILLING_UNAVAILABLE = 3;

	public static void init(string publicKey) {
		Debug.Log("GoogleIAB: " + UNAVAILABLE);
		GoogleIABManager.billingNotSupported(UNAVAILABLE);
	}

	public static void queryInventory(string[] skus) {
		GoogleIABManager.queryInventoryFailed(UNAVAILABLE);
	}

	public static void purchaseProduct(string sku) {
		Debug.Log("GoogleIAB: purchase of " + sku + " failed, " + UNAVAILABLE);
		GoogleIABManager.purchaseFailed(UNAVAILABLE, BILLING_RESPONSE_BILLING_UNAVAILABLE);
	}

	public static void consumeProduct(string sku) {
		GoogleIABManager.consumePurchaseFailed(UNAVAILABLE);
	}
}
