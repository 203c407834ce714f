// Stand-in for the billing services, Google Play billing and Amazon in-app purchasing: a
// purchase answers unpaid through purchaseFailedEvent, unless a test's own call has set that
// store's testPays; then it answers paid with the product asked for.
using System;
using System.Collections.Generic;
#pragma warning disable 67 // events the game hooks that no answer here raises

public static class GoogleIAB
{
	/// <summary>Set by a test alone.</summary>
	public static bool testPays;

	public static void init (string publicKey)
	{
		Console.WriteLine ("[billing] Google billing started with key " + publicKey);
	}

	public static void purchaseProduct (string sku)
	{
		Console.WriteLine ("[billing] Google purchase of " + sku);
		GoogleIABManager.Answer (sku, testPays);
	}
}

public class GooglePurchase
{
	public string productId;
}

public static class GoogleIABManager
{
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	internal static void Answer (string sku, bool paid)
	{
		if (paid)
			purchaseSucceededEvent?.Invoke (new GooglePurchase { productId = sku });
		else
			purchaseFailedEvent?.Invoke ("Not paid for " + sku + ".");
	}
}

public static class AmazonIAP
{
	/// <summary>Set by a test alone.</summary>
	public static bool testPays;

	public static void initiatePurchaseRequest (string sku)
	{
		Console.WriteLine ("[billing] Amazon purchase of " + sku);
		AmazonIAPManager.Answer (sku, testPays);
	}
}

public class AmazonReceipt
{
	public string sku;
}

public class AmazonItem
{
}

public static class AmazonIAPManager
{
	public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static event Action itemDataRequestFailedEvent;
	public static event Action<AmazonReceipt> purchaseSuccessfulEvent;
	public static event Action<string> purchaseFailedEvent;

	internal static void Answer (string sku, bool paid)
	{
		if (paid)
			purchaseSuccessfulEvent?.Invoke (new AmazonReceipt { sku = sku });
		else
			purchaseFailedEvent?.Invoke ("Not paid for " + sku + ".");
	}
}
