// Stand-in for the native in-app billing plug-in: answers unpaid (every purchase ends in PR_StoreKitManager's transaction error) unless a test sets PayNextPurchase.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NorlaNo;

public static class BillingNative
{
	/// <summary>
	/// Only tests set this: the next purchase is paid.
	/// </summary>
	public static bool PayNextPurchase;

	static readonly List<string> purchased = new List<string>();

	public static void Start(string publicKey)
	{
		Debug.Log("BillingNative: start billing");
	}

	public static void Stop()
	{
		Debug.Log("BillingNative: stop billing");
	}

	public static void Purchase(string productID)
	{
		Debug.Log("BillingNative: purchase " + productID);
		bool paid = PayNextPurchase;
		PayNextPurchase = false;
		if (paid)
		{
			purchased.Add(productID);
			Report(store => store.PurchaseSucceeded(productID));
		}
		else
		{
			Report(store => store.PurchaseFailed(productID + ": not paid"));
		}
	}

	/// <summary>
	/// The stand-in store sells nothing.
	/// </summary>
	public static void RequestProducts()
	{
		Debug.Log("BillingNative: request products");
		Report(store => store.ResponseFailed("no products"));
	}

	public static void RestoreTransactions()
	{
		Debug.Log("BillingNative: restore transactions");
		Report(store => store.TransactionsRestored(string.Join(",", purchased.ToArray())));
	}

	/// <summary>
	/// Results reach the scene's PR_StoreKitManager on the next frame, as native messages do.
	/// </summary>
	static void Report(Action<PR_StoreKitManager> result)
	{
		PR_StoreKitManager store = UnityEngine.Object.FindObjectOfType(typeof(PR_StoreKitManager)) as PR_StoreKitManager;
		if (store == null)
		{
			Debug.Log("BillingNative: no PR_StoreKitManager to report to");
			return;
		}
		store.StartCoroutine(Deliver(store, result));
	}

	static IEnumerator Deliver(PR_StoreKitManager store, Action<PR_StoreKitManager> result)
	{
		yield return null;
		result(store);
	}
}
