// Stand-in for the in-app billing plug-in, not rebuilt: the store knows the products but always
// answers unpaid. A purchase request is only recorded; no purchase or restore event fires by
// itself (test code may raise the events).
using System;
using UnityEngine;

public static class TPIAPManager
{
	public static Action<string> iapPurchaseNonconsumableSuccessEvent;
	public static Action<string> iapPurchaseRestoreEvent;

	public static readonly string starterkitStr = "com.example.game.starterkit";
	public static readonly string plane1Str = "com.example.game.plane1";
	public static readonly string plane2Str = "com.example.game.plane2";
	public static readonly string plane3Str = "com.example.game.plane3";

	public static string starterkitPrice = "$4.99";
	public static string plane1Price = "$1.99";
	public static string plane2Price = "$2.99";
	public static string plane3Price = "$3.99";

	public static bool starterkitIsAvailable = true;
	public static bool plane1IsAvailable = true;
	public static bool plane2IsAvailable = true;
	public static bool plane3IsAvailable = true;
	public static bool gem3xIsAvailable = true;
	public static bool coin3xIsAvailable = true;

	public static string lastRequestedProduct;

	public static void PurchaseNonconsumableProduct(string productId)
	{
		lastRequestedProduct = productId;
		Debug.Log("IAP: purchase asked for " + productId + " (no payment here)");
	}

	public static void Reset()
	{
		iapPurchaseNonconsumableSuccessEvent = null;
		iapPurchaseRestoreEvent = null;
		lastRequestedProduct = null;
		starterkitIsAvailable = plane1IsAvailable = plane2IsAvailable = plane3IsAvailable = true;
		gem3xIsAvailable = coin3xIsAvailable = true;
	}
}
