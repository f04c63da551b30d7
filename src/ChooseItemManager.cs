/*
 * Drives the pre-game item selection screen. Awake maps each item group to its icon transform. For
 * every equipment level in the inventory, it also creates a sprite child under the group's icon,
 * named by that level. Start shows only each equipment's current level, darkens unbought ones,
 * enlarges the equipped one and writes consumable counts. Clicks equip, unequip or offer a
 * consumable for sale, saving the profile and swapping icon positions so that the enlarged icon is
 * the one held in currentEquipped.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChooseItemManager : MonoBehaviour {
	public GameObject loadingScene;
	public float normalIconSize;
	public float largeIconSize;
	
	public GameObject iconPrefab;
	public Icon[] consumableIcons;
	public Icon[] equipIcons;
	public Transform emptyEquip;
	
	/// <summary>
	/// Starts as the empty slot. Each swap moves the previous holder to the new item's position and
	/// the new item to the held spot, so the equipped icon keeps one screen position.
	/// </summary>
	private Transform currentEquipped;
	/// <summary>
	/// Holds consumable and equipment groups in one map; Dictionary.Add throws if a group appears
	/// twice across both icon arrays.
	/// </summary>
	private Dictionary<ItemData.ItemGroup, Transform> dicEquips;
	
	void Awake()
	{
		currentEquipped = emptyEquip;
		
		dicEquips = new Dictionary<ItemData.ItemGroup, Transform>();
		
		foreach(Icon icon in consumableIcons)
		{
			dicEquips.Add(icon.group, icon.obj);
		}
		
		List<EquipmentItemData> equips = InventoryDispatcher.EquipmentList();
		foreach(Icon icon in equipIcons)
		{
			dicEquips.Add(icon.group, icon.obj);
			
			foreach(EquipmentItemData equipData in equips)
			{
				if(equipData.group != icon.group)
					continue;
				
				// Each child is named by its level number so InitEquip can find the current level
				// with FindChild.
				GameObject g = (GameObject)Instantiate(iconPrefab, icon.obj.position, iconPrefab.transform.rotation);
				g.name = equipData.level.ToString();
				g.transform.parent = icon.obj;
				g.transform.localScale = Vector3.one;
				
				SimpleSprite ss = g.GetComponent<SimpleSprite>();
				// Sprite size and pixel dimensions follow the icon material's texture, e.g. a
				// 128x64 texture gives width 128, height 64 and lowerLeftPixel.y 64.
				Vector2 dimension = new Vector2(equipData.icon.mainTexture.width, 
				                                equipData.icon.mainTexture.height);
				ss.width = dimension.x;
				ss.height = dimension.y;
				ss.lowerLeftPixel.y = dimension.y;
				ss.pixelDimensions = dimension;
				g.renderer.material = equipData.icon;
			}
		}
		
	}
	// Use this for initialization
	void Start ()
	{
		InitAllEquips();
		UpdateAllConsumables();
	}
	

	public void UpdateAllConsumables()
	{
		List<ConsumableItemData> consumables = InventoryDispatcher.ConsumableList();
		foreach(ConsumableItemData consumable in consumables)
		{
			// Every consumable group in the inventory needs an entry in consumableIcons, otherwise
			// this lookup throws KeyNotFoundException.
			UpdateConsumable(dicEquips[consumable.group].gameObject, consumable.count);
		}
	}
	
	void UpdateConsumable(GameObject parent, int count)
	{
		parent.GetComponentInChildren<SpriteText>().Text = count.ToString();
	}
	
	void InitAllEquips()
	{
		foreach(Icon icon in equipIcons)
		{
			InitEquip(InventoryDispatcher.SingleEquipment(icon.group));
		}
		
		// With nothing equipped, currentEquipped is still the empty slot, which gets the large
		// size.
		if(InventoryDispatcher.EquippedEquipment() == null)
		{
			currentEquipped.transform.localScale = Vector3.one * largeIconSize;
		}
	}
	
	void InitEquip(EquipmentItemData itemData)
	{
		Transform equip = dicEquips[itemData.group];
		
		int count = equip.childCount;
		// Hides every level child first, so only the child named by the current level is left
		// visible.
		for(int i = 0; i < count; i++)
		{
			equip.GetChild(i).renderer.enabled = false;
		}
		
		Transform currentLevel = equip.FindChild(itemData.level.ToString());
		currentLevel.renderer.enabled = true;

		if(!itemData.bought)
		{
			// Unbought levels are tinted 15% grey; reading renderer.material gives this renderer
			// its own material copy, so icons sharing the material stay untinted.
			currentLevel.renderer.material.color = new Color(0.15f, 0.15f, 0.15f, 1);
		}
		
		if(itemData.equipped)
		{
			// An equipped item takes the large position by swapping; all others are set to the
			// normal size.
			SwapEquipments(dicEquips[itemData.group]);
		}
		else
		{
			equip.localScale = Vector3.one * normalIconSize;
		}
	}
	
	void SelectEquipment(ItemData.ItemGroup group)
	{
		EquipmentItemData item = InventoryDispatcher.SingleEquipment(group);
		// Tapping an item that is not bought does nothing.
		if(!item.bought)
		{
			//Not bought, no alert
			return;
		}
		
		//unequip
		EquipmentItemData curEquip = InventoryDispatcher.EquippedEquipment();
		// The previous item is cleared before the new one is flagged, keeping at most one
		// equipment marked equipped before the profile is saved.
		if(curEquip)
		{
			curEquip.equipped = false;
		}
		//equip
		item.equipped = true;
		Profile.Save();

		SwapEquipments(dicEquips[item.group]);
	}
	

	void SwapEquipments(Transform nextEquippedObj)
	{
		//Swap icons	
		Vector3 temp = currentEquipped.position;
		currentEquipped.position = nextEquippedObj.position;
		currentEquipped.localScale = Vector3.one * normalIconSize;
		nextEquippedObj.position = temp;
		nextEquippedObj.localScale = Vector3.one * largeIconSize;
		currentEquipped = nextEquippedObj;
	}	


	public void StartGame()
	{
		loadingScene.SetActiveRecursively(true);
	}
	
	public void Back()
	{
		Application.LoadLevel("StartMenuScene");
	}
	
	public void ItemClick(object[] parameters)
	{
		string itemName = (string)parameters[0];
		Debug.Log("" + itemName + " click");
		
		
		// "Empty" clears the equipped flag and moves the empty icon into the large spot. Any other
		// name must match an ItemGroup member, or Enum.Parse throws ArgumentException.
		if(itemName.Equals("Empty"))
		{
			EquipmentItemData curEquip = InventoryDispatcher.EquippedEquipment();
			if(curEquip)
			{
				curEquip.equipped = false;
			}
			Profile.Save();
			SwapEquipments(emptyEquip);
			return;
		}
		
		ItemData.ItemGroup group = (ItemData.ItemGroup) System.Enum.Parse(typeof(ItemData.ItemGroup), itemName);
		SelectEquipment(group);
	}
	
	public void ConsumableClick(object[] parameters)
	{
		string itemName = (string)parameters[0];
		Debug.Log("Consumable CLICK: " + itemName);
		ItemData.ItemGroup group = (ItemData.ItemGroup) System.Enum.Parse(typeof(ItemData.ItemGroup), itemName);
		Alert.AskToBuyConsumable(group);
	}

	/// <summary>
	/// Inspector-serialized pair linking an item group to the transform that holds its icon.
	/// </summary>
	[System.Serializable]
	public class Icon
	{
		public ItemData.ItemGroup group;
		public Transform obj;
	}
}
