/*
 * List row for a sellable entry. Awake caches the row's child labels and icon, hides the discount
 * and subscribes to input. A tap on the free social-network row grants one Fairy consumable and
 * rebuilds the store list. A tap on any other row opens the popup with this row's itemID. The Init
 * overloads fill the labels; the four-argument Init and InitAll also show the discount badge.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Item : Invetory 
{
	public int itemID 		{ get; set; }
	public Popup popup;
	protected UIListItem item;
	
	public SpriteText itemPrice 		{ get; set; }
	public SpriteText discountPercent 	{ get; set; }
	public LanguageText languageItemName { get; set; }
	public SimpleSprite discount		{ get; set; }
	public string fullDescription 		{ get; set; }
	
	void Awake()
	{
		item 					= GetComponent<UIListItem>();	
		item.AddInputDelegate(OnClick);
		itemName 				= transform.FindChild("Name").GetComponent<SpriteText>();
		languageItemName		= transform.FindChild("Name").GetComponent<LanguageText>();
		itemDescription 		= transform.FindChild("Description").GetComponent<SpriteText>();
		itemPrice				= transform.FindChild("Price").GetComponent<SpriteText>();
		discountPercent 		= transform.FindChild("Discount/Percent").GetComponent<SpriteText>();
		discount 				= transform.FindChild("Discount").GetComponent<SimpleSprite>();
		icon					= transform.FindChild("Box").GetComponent<SimpleSprite>();
		fullDescription			= string.Empty;
		
		DiscountOff();
	}
	
	void OnClick(ref POINTER_INFO ptr)
	{
		// Only TAP events go through; all other pointer events are ignored.
		if(ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
			return;
	
		ClickMe();
	}
	
	/// <summary>
	/// WaitClick sets this for one frame, so a second ClickMe in that frame is dropped.
	/// </summary>
	bool clicked = false;
	public void ClickMe()
	{
		//	prevents multi calls
		if(clicked)
			return;
		
		if(languageItemName.textKey == "FacebookFreeItem")
		{
			// The claim is marked before UpdateList, so the rebuilt list leaves this row out.
			Profile.ItemFromFacebook = true;
			InventoryDispatcher.ConsumableByType(ItemData.ItemGroup.Fairy).count++;
			InventoryEquipmentManager.UpdateList();
			
			if(Popup.instance)
				Popup.instance.FindColliders();
		}
		else
			popup.ShowPopup(itemID);
		
		StartCoroutine(WaitClick());
	}
	
	System.Collections.IEnumerator WaitClick()
	{
		clicked = true; 
		yield return null;
		clicked = false;
	}
	
	public override void Init(string name, string description, string price)
	{
		itemName.Text 			= name;
		itemDescription.Text 	= description;
		itemPrice.Text 			= price;
		// This writes "0%" but leaves the discount hidden, unlike the four-argument Init and
		// InitAll.
		discountPercent.Text	= "0%";
	}
	
	public void InitAll(string name, string description, string price,string fullDescription, string discount)
	{
		itemName.Text 			= name;
		itemDescription.Text 	= description;
		itemPrice.Text 			= price;
		this.fullDescription	= fullDescription;
		discountPercent.Text = discount;
		DiscountOn();
	}
	
	public override void Init(string name, string description)
	{
		itemName.Text 		= name;
		itemDescription.Text 	= description;
		itemPrice.Text 		= string.Empty;
		discountPercent.Text	= "0%";
	}
	
	public override void Unequip()
	{
		
	}
	
	public void Init(string name, string description, string price, string discount)
	{
		itemName.Text 			= name;
		itemDescription.Text 	= description;
		itemPrice.Text 		= price;
		discountPercent.Text	= discount;
		DiscountOn();
	}
	
	/// <summary>
	/// The badge and its percent text are shown or hidden together through their MeshRenderers.
	/// </summary>
	public void DiscountOn()
	{
		discount.gameObject .GetComponent<MeshRenderer>().enabled = true;
		discountPercent.gameObject.GetComponent<MeshRenderer>().enabled = true;
	}
	
	public void DiscountOff()
	{
		discount.gameObject.GetComponent<MeshRenderer>().enabled = false;
		discountPercent.gameObject.GetComponent<MeshRenderer>().enabled = false;
	}
}
