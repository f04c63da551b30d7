/*
 * Inventory row for one equipment item. Awake copies the item data from the Invetory component on
 * the same object and finds the row's button, checkbox and labels. A tap toggles the item's
 * equipped flag, unequipping all others through InventoryEquipmentManager before equipping. Equip
 * and Unequip set the flag, switch the button's toggle state and save the profile.
 */
using UnityEngine;
using System.Collections;

public class Equipment : Invetory
{
	public UIStateToggleBtn button;
	private bool clicked = false;
	
	public AvatarChange equipEffect
	{
		get;
		set;
	}
	public Checkbox checkbox
	{
		get;
		set;
	}
	
	/// <summary>
	/// Requires itemData to be an EquipmentItemData; for any other type the cast gives null.
	/// </summary>
	bool ItemDataEquipped
	{
		get
		{
			EquipmentItemData equip = itemData as EquipmentItemData;
			return equip.equipped;
		}
		set
		{
		EquipmentItemData equip = itemData as EquipmentItemData;
		equip.equipped = value;
		}
	}
			
	void Awake()
	{
		itemData = GetComponent<Invetory>().itemData;
		button = transform.FindChild("Button").GetComponent<UIStateToggleBtn>();
		checkbox = transform.FindChild("Checkbox").GetComponent<Checkbox>();
		itemName = transform.FindChild("Name").GetComponent<SpriteText>();
		itemDescription = transform.FindChild("Description").GetComponent<SpriteText>();
		icon = transform.FindChild("Checkbox").GetComponent<SimpleSprite>();
		button.AddInputDelegate(OnClick);
	}
	
	void OnClick(ref POINTER_INFO ptr)
	{
		if(ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
			return;

		 ClickMe();
	}
	
	
	public void ClickMe()
	{
		// clicked blocks a second equip in the same frame and WaitClick clears it a frame later;
		// the unequip branch returns without setting it.
		if(clicked)
			return;
		
		if(ItemDataEquipped)
		{
			ItemDataEquipped = false;
			return;
		}
		
		InventoryEquipmentManager.UnequipAll();
		ItemDataEquipped = true;
		StartCoroutine(WaitClick());
	}
	
	IEnumerator WaitClick()
	{
		clicked = true;
		yield return null;
		clicked = false;
	}

	public override void Init(string name, string description)
	{
		itemName.Text = name;
		itemDescription.Text = description;
	}
	
	public override void Init(string name, string description, string price)
	{
		itemName.Text = name;
		itemDescription.Text = description;
	}
	
	public void Equip()
	{
		ItemDataEquipped = true;
		button.SetToggleState("Unequip");
		Profile.Save();
	}
	
	public override void Unequip()
	{
		ItemDataEquipped = false;
		button.SetToggleState("Equip");
		Profile.Save();
	}
}
