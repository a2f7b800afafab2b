// Stand-in for the Google Play in-app billing plug-in. Billing is there but nothing is ever paid:
// a purchase comes back failed (unpaid). Only a test's own call to SimulatePurchase may make one succeed.
using System;
using System.Collections.Generic;

public class GooglePurchase
{
	public string productId;
	public override string ToString() { return "<GooglePurchase> productId: " + productId; }
}

public class GoogleSkuInfo
{
	public string productId;
	public override string ToString() { return "<GoogleSkuInfo> productId: " + productId; }
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	internal static void RaiseBillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void RaiseInventory(List<GooglePurchase> owned, List<GoogleSkuInfo> skus) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(owned, skus); }
	internal static void RaisePurchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
	internal static void RaisePurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
}

public static class GoogleIAB
{
	static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

	public static void init(string publicKey)
	{
		Console.WriteLine("billing: init");
		GoogleIABManager.RaiseBillingSupported();
	}

	public static void queryInventory(string[] skus)
	{
		Console.WriteLine("billing: queryInventory " + string.Join(",", skus));
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string s in skus) infos.Add(new GoogleSkuInfo { productId = s });
		GoogleIABManager.RaiseInventory(new List<GooglePurchase>(owned), infos);
	}

	public static void purchaseProduct(string sku)
	{
		Console.WriteLine("billing: purchaseProduct " + sku + ": unpaid");
		GoogleIABManager.RaisePurchaseFailed("unpaid");
	}

	public static void consumeProduct(string sku)
	{
		Console.WriteLine("billing: consumeProduct " + sku);
		owned.RemoveAll(p => p.productId == sku);
	}

	// For a test's own call only: the store reports a paid purchase, now owned until consumed.
	public static void SimulatePurchase(string sku)
	{
		GooglePurchase p = new GooglePurchase { productId = sku };
		owned.Add(p);
		GoogleIABManager.RaisePurchaseSucceeded(p);
	}
}
