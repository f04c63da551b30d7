using UnityEngine;
using System.Collections.Generic;

public class InventoryDispatcher : MonoBehaviour 
{
	static InventoryDispatcher _instance;
	
	public static InventoryDispatcher Instance 
	{
        get 
		{
            // Falls back to a scene search when Awake has not run yet or the object was destroyed.
            if( _instance == null ) 
				_instance = FindObjectOfType(typeof(InventoryDispatcher)) as InventoryDispatcher;

            return _instance;
        }
    }
	
	void Awake () 
	{
		_instance = this;
	}

	public static EquipmentItemData EquippedEquipment()
	{
		var equipments = EquipmentList();
		
		// Returns the first equipped item in child order; at most one is expected to be flagged.
		foreach (var equip in equipments)
			if (equip.equipped)
				return equip;

		return null;
	}
	
	//	Returns the list of avaiable items, which are the 2 last items bought of each set
	//	and the next available item to buy of each set
	public static List<EquipmentItemData> AvailableEquipments()
	{
		var equipNames = EquipmentItemData.GetEquipNames();

		var availableList = new List<EquipmentItemData>();
		var buyedList = new List<EquipmentItemData>();
		var otherList = new List<EquipmentItemData>();

		//	get the last item of each type bought
		EquipmentItemData item;
		// Bought items come first, then next-to-buy items; highlighted entries go to the front of
		// their own half.
		foreach (var groupName in equipNames)
		{
			item = LastItemBought(groupName);

			if (item)
			{
				if (item.highlightInStore)
					buyedList.Insert(0, item);
				else
					buyedList.Add(item);
			}
		}

		//	get the next item of each type
		foreach (var groupName in equipNames)
		{
			item = NextAvailableItem(groupName);

			if (item)
			{
				if (item.highlightInStore)
					otherList.Insert(0, item);
				else
					otherList.Add(item);
			}
		}

		availableList.AddRange(buyedList);
		availableList.AddRange(otherList);

		return availableList;
	}

	
	/// <summary>
	/// Unlike AvailableEquipments, this leaves out bought items and ignores highlighting; the list
	/// follows the group order.
	/// </summary>
	public static List<EquipmentItemData> NextAvailableEquipments()
	{
		if (Instance == null)
			return new List<EquipmentItemData>();
		
		var availableList = new List<EquipmentItemData>();
		var equipNames = EquipmentItemData.GetEquipNames();
		
		
		EquipmentItemData item;
		foreach (var groupName in equipNames)
		{
			item = NextAvailableItem(groupName);

			if (item)
				availableList.Add(item);
		}
		
		return availableList;
	}
	
	//	get the next available item to buy of a sepcific group
	public static EquipmentItemData SingleEquipment(ItemData.ItemGroup group)
	{
		//	if there is some pending buy, return that item
		var bought = LastItemBought(group);
		// A group with anything bought shows its highest bought level instead of the next
		// purchase.
		if (bought)
			return bought;
		
		//	otherwise return the next one in the level index, the normal
		return NextAvailableItem(group);
	}
	
	public static ConsumableItemData ConsumableByType(ItemData.ItemGroup itemGroup)
	{
		// Unlike ConsumableList, this does not check for a missing instance and throws when there
		// is none.
		var list = Instance.GetConsumableList();
		
		foreach (var item in list)
			if (item.group == itemGroup)
				return item;

		return null;
	}
	
	public static EquipmentItemData EquipmentByType(ItemData.ItemGroup itemGroup, int level)
	{
		List<EquipmentItemData> list = Instance.GetEquipmentList();

		foreach (var item in list)
			if (item.group == itemGroup && item.level == level)
				return item;
		
		return null;
	}

	public static List<ConsumableItemData> ConsumableList()
	{
		if (Instance == null)
			return new List<ConsumableItemData>();
		
		return Instance.GetConsumableList();
	}
	
	public static List<EquipmentItemData> EquipmentList()
	{
		if (Instance == null)
			return new List<EquipmentItemData>();
		
		return Instance.GetEquipmentList();
	}
	
	
	//	---------------------------------------------------------------------
	//	PRIVATE METHODS
	//	---------------------------------------------------------------------
	
	//	returns the last item bought of specific group using level as index
	static EquipmentItemData LastItemBought(ItemData.ItemGroup groupName)
	{
		//	if there is no list, or not such level of that group list
		if (Instance == null)
			return null;

		var equipList = Instance.GetEquipmentList();
		EquipmentItemData lastBought = null;
		
		for (int i = 0; i < equipList.Count; i++)
		{
			// Keeps the highest level among bought items, so gaps in buying order do not matter.
			if (equipList[i].group == groupName && equipList[i].bought)
			{
				if (lastBought == null)
					lastBought = equipList[i];

				else if (equipList[i].level > lastBought.level)
					lastBought = equipList[i];
			}
		}
		
		return lastBought;
	}
	
	//	returns the next available item of specific group using level as index
	static EquipmentItemData NextAvailableItem(ItemData.ItemGroup groupName)
	{
		//	if there is no list, or not such level of that group list
		if (Instance == null)
			return null;
		
		var equipList = Instance.GetEquipmentList();
		EquipmentItemData toBuyItem = null;
		
		for (int i = 0; i < equipList.Count; i++)
		{
			// Keeps the lowest unbought level, so with levels 0 and 1 bought and 2 and 3 not, this
			// gives 2.
			if (equipList[i].group == groupName && !equipList[i].bought)
			{
				if (toBuyItem == null)
					toBuyItem = equipList[i];

				else if (equipList[i].level < toBuyItem.level)
					toBuyItem = equipList[i];
			}
		}
		
		return toBuyItem;
	}
	
	List<EquipmentItemData> GetEquipmentList()
	{
		var equipments = new List<EquipmentItemData>();
		// Rebuilt from the child components on every call, so adding or removing children takes
		// effect at once, at the cost of a search each time.
		var childEquips = transform.GetComponentsInChildren<EquipmentItemData>();
		
		foreach (var equip in childEquips)
			equipments.Add(equip);

		return equipments;
	}
	
	List<ConsumableItemData> GetConsumableList()
	{
		var extras = new List<ConsumableItemData>();
		var childExtras = transform.GetComponentsInChildren<ConsumableItemData>();
		
		foreach (var extra in childExtras)
			extras.Add(extra);
		
		return extras;
	}
}
