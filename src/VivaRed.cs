/*
 * Billing backend that starts purchases through PayBinding and forwards the VivaRedManager result
 * events to InAppPurchase. Listeners are attached only while the component is enabled, so a
 * disabled component passes on no results.
 */
using UnityEngine;

public class VivaRed : Billing 
{

	void Awake() {}

	void OnEnable()
	{
		VivaRedManager.purchaseSuccessfulEvent += OnPurchaseCompleted;	
		VivaRedManager.purchaseCancelledEvent  += OnPurchaseCancelled;	
		VivaRedManager.purchaseFailedEvent     += OnPurchaseFailed;	
	}

	void OnDisable()
	{
		VivaRedManager.purchaseSuccessfulEvent -= OnPurchaseCompleted;	
		VivaRedManager.purchaseCancelledEvent  -= OnPurchaseCancelled;	
		VivaRedManager.purchaseFailedEvent     -= OnPurchaseFailed;	
	}


	public override bool Purchase (Product product)
	{
		Debug.Log("VivaRed.Purchase");	
		Debug.Log( "product information, id=" + product.id + ", price=" + product.price + ", coins=" + product.coins );
		PayBinding.Purchase(product.id);

		// True means the request was sent, not that it succeeded; the outcome arrives through the
		// handlers below.
		return true;
	}

	private void OnPurchaseCompleted(string productID)
	{
		Debug.Log("VivaRed.OnPurchaseCompleted");	
		InAppPurchase.PurchaseCompleted(productID);
	}
	private void OnPurchaseFailed(string error)
	{
		Debug.Log("VivaRed.OnPurchaseFailed");	
		InAppPurchase.PurchaseFailed(error);
	}
	private void OnPurchaseCancelled(string error)
	{
		Debug.Log("VivaRed.OnPurchaseCancelled");	
		InAppPurchase.PurchaseCancelled(error);
	}
}
