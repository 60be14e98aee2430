// Stand-in for the Amazon In-App Purchasing plug-in: item data for the SKUs asked for; nothing is ever paid, so purchases fail.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Events the game subscribes to but this stand-in never has cause to raise.
#pragma warning disable 67

public class AmazonItem
{
	public string sku;
	public string price;
}

public class AmazonReceipt
{
	public string sku;
	public string token;
}

public class AmazonIAP
{
	/// <summary>Every request, one line each.</summary>
	public static readonly CallLog Calls = new CallLog("AmazonIAP");

	/// <summary>Every SKU asked for is available, priced $0.99, $1.99, ... in the order asked.</summary>
	public static void initiateItemDataRequest(string[] skus)
	{
		Calls.Add("initiateItemDataRequest " + string.Join(",", skus));
		List<AmazonItem> items = new List<AmazonItem>();
		for (int i = 0; i < skus.Length; i++)
			items.Add(new AmazonItem { sku = skus[i], price = (i + 0.99).ToString("$0.00", CultureInfo.InvariantCulture) });
		PluginCallbacks.Later(delegate { AmazonIAPManager.ItemDataListed(new List<string>(), items); });
	}

	/// <summary>No payment is made here: the purchase ends in purchaseFailedEvent.</summary>
	public static void initiatePurchaseRequest(string sku)
	{
		Calls.Add("initiatePurchaseRequest " + sku);
		PluginCallbacks.Later(delegate { AmazonIAPManager.PurchaseFailed("FAILED"); });
	}
}

public class AmazonIAPManager : MonoBehaviour
{
	public static event Action itemDataRequestFailedEvent;
	public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<AmazonReceipt> purchaseSuccessfulEvent;

	/// <summary>For tests only: reports a paid purchase of the SKU now, as the store would after payment.</summary>
	public static void TestReportPurchase(string sku)
	{
		if (purchaseSuccessfulEvent != null)
			purchaseSuccessfulEvent(new AmazonReceipt { sku = sku, token = "test-token-" + sku });
	}

	internal static void ItemDataListed(List<string> unavailableSkus, List<AmazonItem> items)
	{
		if (itemDataRequestFinishedEvent != null)
			itemDataRequestFinishedEvent(unavailableSkus, items);
	}

	internal static void PurchaseFailed(string reason)
	{
		if (purchaseFailedEvent != null)
			purchaseFailedEvent(reason);
	}
}
