// Stand-in for the in-app store: it answers unpaid. A purchase or a restore never completes unless a
// test's own call (MarkPaid) says that the product was paid; HasConnection follows
// Application.internetReachability.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PurchaseManager
{
	public static PurchaseManager instance = new PurchaseManager();
	public static event Action<int> OnInAppPurchasedCompleted;

	readonly HashSet<int> paid = new HashSet<int>();
	readonly HashSet<int> requested = new HashSet<int>();

	public bool HasConnection()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public void BuyInAppNum(int num)
	{
		Debug.Log("[store] purchase of product " + num + " asked: not paid");
		requested.Add(num);
	}

	public void RestorePurchases()
	{
		Debug.Log("[store] restore asked: " + paid.Count + " paid product(s)");
		foreach (int num in new List<int>(paid))
			OnInAppPurchasedCompleted?.Invoke(num);
	}

	/// <summary>For tests only: the store reports a purchase of this product as paid.</summary>
	public void MarkPaid(int num)
	{
		paid.Add(num);
		if (requested.Remove(num))
			OnInAppPurchasedCompleted?.Invoke(num);
	}
}
