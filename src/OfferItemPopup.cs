/*
 * Offers one equipment item the player can nearly afford and handles the popup's Buy and Close
 * buttons. TryToOpen asks IsToOpen, which picks equipmentToBuy. It then fills the canvas, collects
 * every other UIButton's collider and disables them. Close re-enables those colliders, hides the
 * popup and raises OnClose. When no offer is chosen, OnClose fires at once, so a listener is
 * notified in both cases.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class OfferItemPopup : MonoBehaviour
{
	// --------------------------------------------------------------------
	// CANVAS INFOS
	// --------------------------------------------------------------------
	public Transform background;
	public LanguageText itemName;
	public LanguageText itemDescription;
	public SpriteText itemPrice;
	public SimpleSprite itemIcon;
	public float maxIconHeight = 200f;
	public UIButton buyButton;
	public UIButton closeButton;

	// --------------------------------------------------------------------
	// AUX
	// --------------------------------------------------------------------
	EquipmentItemData equipmentToBuy;
	/// <summary>
	/// FindColliders fills this list and BlockOtherButtons toggles it. The popup's own buy and
	/// close buttons are left out.
	/// </summary>
	List<Collider> collidersToBlock = new List<Collider>();
	
	// --------------------------------------------------------------------
	// CALLBACKS
	// --------------------------------------------------------------------
	public event Action OnClose;

	// --------------------------------------------------------------------
	// PUBLIC METHODS
	// --------------------------------------------------------------------
	public void TryToOpen()
	{
		Debug.Log("OfferItemPopup.TryToOpen");
		
		if (!IsToOpen())
		{
			if (OnClose != null)
				OnClose();
			
			return;
		}

		Open(equipmentToBuy);
		FindColliders();
		BlockOtherButtons(true);
	}
	
	public void Close()
	{
		Debug.Log("OfferItemPopup.Close");
		
		BlockOtherButtons(false);
		
		gameObject.SetActiveRecursively(false);
		
		if (OnClose != null)
			OnClose();
	}
	
	// --------------------------------------------------------------------
	// PRIVATE METHODS
	// --------------------------------------------------------------------
	bool IsToOpen()
	{
		Debug.Log("OfferItemPopup.IsToOpen");

		// An offer is made only on even play counts, for example after 4 plays but not after 5.
		if (Profile.PlayAmount % 2 != 0)
			return false;

		//	gets all available items to buy in the profile
		var availableEquipments = InventoryDispatcher.NextAvailableEquipments();
		var availableList = new List<EquipmentItemData>();
		
		// An item qualifies if its price fits the current coins plus the coins of product 0. The
		// offer can therefore cost more than the player holds, and Buy then asks for a package.
		foreach (var equip in availableEquipments)
			if (equip.price <= Profile.TotalCoins + InAppPurchase.GetProduct(0).Coins)
				availableList.Add(equip);
				
		if (availableList.Count == 0)
			return false;
		
		// Random.Range with int bounds excludes the maximum, so the index stays inside the list.
		equipmentToBuy = availableList[UnityEngine.Random.Range(0, availableList.Count)];
		
		return true;
	}
	
	void Open(EquipmentItemData equip)
	{
		Debug.Log("OfferItemPopup.Open");
	
		// Setting sharedMaterial changes the texture for every renderer that uses this material.
		itemIcon.renderer.sharedMaterial.mainTexture = equip.largeIcon;
		
		var realDims = new Vector2(equip.largeIcon.width, equip.largeIcon.height);
		var dims = realDims;

		// Icons are only scaled down, keeping their aspect ratio. A 400x300 texture with
		// maxIconHeight 200 becomes 266.7x200; shorter textures keep their size.
		if (dims.y > maxIconHeight)
		{
			float ratio = maxIconHeight / dims.y;
			dims.y = maxIconHeight;
			dims.x *= ratio;
		}

		itemIcon.width = dims.x;
		itemIcon.height = dims.y;
		
		// The displayed size uses the scaled dims, while the pixel region still uses the real
		// texture size.
		itemIcon.lowerLeftPixel.y = realDims.y;
		
		itemIcon.pixelDimensions = realDims;

		itemName.UpdateTextKey(equip.itemName);
		itemDescription.UpdateTextKey(equip.offerItemDescription);
		
		itemPrice.gameObject.active = true;
		itemPrice.Text = equip.price.ToString();
		
		gameObject.SetActiveRecursively(true);
	}
	
	void FindColliders()
	{
		Debug.Log("OfferItemPopup.FindColliders");

		UIButton[] buttons = (UIButton[])FindObjectsOfType(typeof(UIButton));
		
		foreach(UIButton b in buttons) 
		{
			if (b == buyButton || b == closeButton) continue;
			
			Collider col = b.GetComponent<Collider>();
			
			if (col)
				collidersToBlock.Add(col);
		}
	}
	
	void BlockOtherButtons(bool block)
	{
		Debug.Log("OfferItemPopup.BlockOtherButtons");
		
		foreach (Collider col in collidersToBlock)
			col.enabled = !block;
	}
	
	void Buy()
	{
		Debug.Log("OfferItemPopup.Buy");
		
		// This check compares against current coins alone, without the product coins counted in
		// IsToOpen.
		if (equipmentToBuy.price > Profile.TotalCoins)
		{
			Alert.AskToBuyPackage();
			return;
		}

		ItemStore.BuyEquipment(equipmentToBuy.group, equipmentToBuy.level);
		Close();
	}
	
	void ButtonClick(object[] parameters)
	{
		Debug.Log("OfferItemPopup.ButtonClick");
		
		// The first parameter is the button name. Names other than Close and Buy do nothing.
		var btnActivateName = (string)parameters[0];
		
		switch(btnActivateName)
		{
			case "Close":
				Close();
				break;
			
			case "Buy":
				Buy();
				break;
		}
	}
}
