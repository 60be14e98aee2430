// Stand-in for the Prime31 Google In-App Billing plug-in: lists the SKUs asked for with prices; nothing is ever paid, so purchases fail.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Events the game subscribes to but this stand-in never has cause to raise.
#pragma warning disable 67

public class GooglePurchase
{
	public string productId;
	public string orderId;

	public override string ToString()
	{
		return "<GooglePurchase> productId: " + productId + ", orderId: " + orderId;
	}
}

public class GoogleSkuInfo
{
	public string productId;
	public string price;
}

public class GoogleIAB
{
	/// <summary>Every request, one line each.</summary>
	public static readonly CallLog Calls = new CallLog("GoogleIAB");

	public static void init(string publicKey)
	{
		Calls.Add("init");
		PluginCallbacks.Later(GoogleIABManager.BillingSupported);
	}

	/// <summary>Every SKU asked for is listed, priced $0.99, $1.99, ... in the order asked; none is owned.</summary>
	public static void queryInventory(string[] skus)
	{
		Calls.Add("queryInventory " + string.Join(",", skus));
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		for (int i = 0; i < skus.Length; i++)
			infos.Add(new GoogleSkuInfo { productId = skus[i], price = (i + 0.99).ToString("$0.00", CultureInfo.InvariantCulture) });
		PluginCallbacks.Later(delegate { GoogleIABManager.InventoryListed(new List<GooglePurchase>(), infos); });
	}

	/// <summary>No payment is made here: the purchase ends in purchaseFailedEvent.</summary>
	public static void purchaseProduct(string sku)
	{
		Calls.Add("purchaseProduct " + sku);
		PluginCallbacks.Later(delegate { GoogleIABManager.PurchaseFailed("User cancelled; no payment was made for " + sku); });
	}
}

public class GoogleIABManager : MonoBehaviour
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	/// <summary>For tests only: reports a paid purchase of the SKU now, as the store would after payment.</summary>
	public static void TestReportPurchase(string sku)
	{
		if (purchaseSucceededEvent != null)
			purchaseSucceededEvent(new GooglePurchase { productId = sku, orderId = "test-order-" + sku });
	}

	internal static void BillingSupported()
	{
		if (billingSupportedEvent != null)
			billingSupportedEvent();
	}

	internal static void InventoryListed(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null)
			queryInventorySucceededEvent(purchases, skus);
	}

	internal static void PurchaseFailed(string error)
	{
		if (purchaseFailedEvent != null)
			purchaseFailedEvent(error);
	}
}
