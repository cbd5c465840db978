// Stand-in for the app store's billing that SDKManager talks to: nothing can be bought here, so
// every purchase answers "not paid". Only a test's own call to PayPurchases makes it pay.
using System;
using UnityEngine;

public static class StoreBilling
{
	static bool pays;

	public static void PayPurchases(bool pay) { pays = pay; }

	public static void Purchase(string productId, Action<bool> paid)
	{
		Debug.Log("[billing] purchase " + productId + ": " + (pays ? "paid" : "not paid"));
		paid(pays);
	}
}
