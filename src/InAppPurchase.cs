/*
 * Front door for in-app purchases. Purchase calls hand a Product to the assigned Billing backend.
 * The backend answers later by calling PurchaseCompleted, PurchaseCancelled, PurchaseFailed or
 * Error, which credit coins and re-raise the matching static event. Product lookups go to the
 * Publisher. Every entry point tolerates a missing InAppPurchase or component by returning false,
 * an empty list or an empty Product, or by doing nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class InAppPurchase : MonoBehaviour
{
	public delegate void ProductHandler(Product product);
	public delegate void ErrorHandler(string error);

	public Billing billing;
	public Publisher publisher;


	public static event ProductHandler OnPurchaseCompleted;
	public static event ErrorHandler OnPurchaseCancelled;
	public static event ErrorHandler OnPurchaseFailed;
	public static event ErrorHandler OnError;

	private static InAppPurchase _instance;
	private static InAppPurchase Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = (InAppPurchase) FindObjectOfType(typeof(InAppPurchase));		
			}
			if(_instance == null)
			{
				Debug.Log("InAppPurchase not loaded.");
			}
			return _instance;
		}
	}
	
	private void Awake()
	{
		_instance = this;
	}

	public static bool Purchase(int index)
	{
		return Purchase( GetProduct(index) );
	}

	public static bool Purchase(string productID)
	{
		return Purchase( GetProduct(productID) );
	}

	public static bool Purchase(Product product)
	{
		// Returns whatever the backend reports; the base Billing always returns false, and VivaRed
		// returns true once the request is sent.
		if(Instance == null || Instance.billing == null) return false;
		return Instance.billing.Purchase(product);
	}

	public static void PurchaseCompleted(string productID)
	{
		if(Instance == null) return;

		// Throws when the ID is absent from the Publisher, since Publisher uses the dictionary
		// indexer.
		Product product = GetProduct(productID);
		int coins = product.Coins;

		// Coins go to both the billing total and the spendable total, and are saved at once so
		// they are stored before anything else runs.
		Profile.BillingCoins += coins;
		Profile.TotalCoins   += coins;
		Profile.Save();

		Debug.Log("[PersistentObject] -----------------------------------------");
		Debug.Log("[PersistentObject] PurchaseCompleted coins: " + coins);
		Debug.Log("[PersistentObject] -----------------------------------------");

		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add("Product", product.ID);

		if( !Profile.AlreadyBoughtItem )
		{
			// Flag flips only on the first completed purchase.
			Profile.AlreadyBoughtItem = true;
			string time = PersistentObject.GetTimeSinceCreation();

			parameters.Clear();
			parameters.Add("Time" , time +" hours");
		}


		// The equipment screen shows coins, so it is refreshed only when that scene is loaded.
		if(Application.loadedLevelName.Equals("EquipScene"))
		{
			InventoryEquipmentManager.UpdateCoins();
		}

		if(OnPurchaseCompleted != null)
		{
			OnPurchaseCompleted( product );
		}
	}

	public static void PurchaseCancelled(string error)
	{
		if(Instance == null) return;

		if(OnPurchaseCancelled != null)
		{
			OnPurchaseCancelled(error);
		}
	}
	public static void PurchaseFailed(string error)
	{
		if(Instance == null) return;

		if(OnPurchaseFailed != null)
		{
			OnPurchaseFailed(error);
		}
	}
	public static void Error(string error)
	{
		if(Instance == null) return;
		
		if(OnError != null)
		{
			OnError(error);
		}
	}

	public static List<Product> AllProducts ()
	{
		if(Instance == null || Instance.publisher == null) return new List<Product>();
		return Instance.publisher.AllProducts();
	}

	public static Product GetProduct(string id)
	{
		// The fallback Product has a null ID and zero coins and price.
		if(Instance == null || Instance.publisher == null) return new Product();
		return Instance.publisher.GetProduct(id);
	}

	public static Product GetProduct(int index)
	{
		if(Instance == null || Instance.publisher == null) return new Product();
		return Instance.publisher.GetProduct(index);
	}
}
