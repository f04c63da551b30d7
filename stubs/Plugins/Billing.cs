// Stand-in for the native billing plug-in. There is no store here: every purchase answers unpaid
// through the failed event. The successful event is raised only by a caller of purchaseSuccessful.
using System;
using UnityEngine;

public static class PayBinding
{
	public static void Purchase(string productId)
	{
		Debug.Log("[Billing] purchase " + productId + ": not paid");
		VivaRedManager.purchaseFailed("billing unavailable: " + productId);
	}
}

public static class VivaRedManager
{
	public static event Action<string> purchaseSuccessfulEvent;
	public static event Action<string> purchaseCancelledEvent;
	public static event Action<string> purchaseFailedEvent;

	public static void purchaseSuccessful(string productId)
	{
		if (purchaseSuccessfulEvent != null) purchaseSuccessfulEvent(productId);
	}

	public static void purchaseCancelled(string error)
	{
		if (purchaseCancelledEvent != null) purchaseCancelledEvent(error);
	}

	public static void purchaseFailed(string error)
	{
		if (purchaseFailedEvent != null) purchaseFailedEvent(error);
	}
}
