/*
 * Manages the row of consumable item buttons on the HUD. The first Show reads the inventory, gives
 * each owned extra life and boost item its data and count, lays the visible ones out side by side
 * and records the fairy item. Using an item goes through UseItem, which finds the item's group,
 * applies the effect through AvatarChangesManager and schedules the group to hide. Hiding runs as
 * a coroutine that removes the items from the visible list and re-aligns the rest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class HUDConsumableItensControl : MonoBehaviour
{
	public static HUDConsumableItensControl instance;
	private Transform myTransform;
	
	public HUDConsumableItem extraLife;
	public HUDConsumableItem startingBoost1;
	public HUDConsumableItem startingBoost2;
	public HUDConsumableItem startingBoost3;
	public float extraLifeTime;
	
	//positions for be in and out
	public float hidePosition;
	public float showPosition;
	public float moveSpeed;
	//distance between items
	public float buttonDistance = 0.2f;
	//loaded items
	private List<ConsumableItemData> items;
	//the list of visible items for latter filter on alignition
	private List<HUDConsumableItem> visibleItems;
	//list used to deal with grouped items that need sequencial actions
	private Dictionary<GroupName, List<HUDConsumableItem>> groupedItems;
	private ConsumableItemData fairyItem;
	/// <summary>
	/// Set by Show and cleared by Hide, so repeated Hide calls do nothing until the next Show.
	/// </summary>
	private bool showing;
	public static HUDConsumableItensControl Instance
	{
		get
		{
			if (!instance)
			{
				instance = (HUDConsumableItensControl) FindObjectOfType(typeof(HUDConsumableItensControl));
			}
			return instance;
		}
	}
	//need access from UI
    public ConsumableItemData GetFairyItem(){
		return fairyItem;
	}
	
	void Awake()
	{
		instance = this;
		myTransform = transform;
		
		// showPosition and hidePosition are fractions of screen height here; 0.5 becomes 240 on a
		// screen 480 pixels tall.
		showPosition *= Screen.height;
		hidePosition *= Screen.height;
		
		//set start position
		myTransform.position = new Vector3(myTransform.parent.position.x, Screen.height * 1.2f, 10);
		//build groups
		groupedItems = new Dictionary<GroupName, List<HUDConsumableItem>>();
		// Each group holds exactly one item here; FindGroupName searches these lists to map a
		// clicked item back to its group.
		groupedItems.Add(GroupName.EXTRA_LIFE, new List<HUDConsumableItem>());
		groupedItems.Add(GroupName.STARTING_BOOST1, new List<HUDConsumableItem>());
		groupedItems.Add(GroupName.STARTING_BOOST2, new List<HUDConsumableItem>());
		groupedItems.Add(GroupName.STARTING_BOOST3, new List<HUDConsumableItem>());
		groupedItems[GroupName.EXTRA_LIFE].Add (extraLife);
		groupedItems[GroupName.STARTING_BOOST1].Add (startingBoost1);
		groupedItems[GroupName.STARTING_BOOST2].Add (startingBoost2);
		groupedItems[GroupName.STARTING_BOOST3].Add (startingBoost3);
	}
	//Enable visible items
	public void Show()
	{
		showing = true;
		
		//hide group with short show time
		WaitAndHideGroup(GroupName.EXTRA_LIFE, 5f, false);
		
		//object exist then resset items
		if (items != null)
		{
			//enable all
			foreach (HUDConsumableItem item in visibleItems)
			{
				item.Visible = true;
			}
			// Later calls only make the items already known visible again; the inventory is not
			// read again and the layout is not recomputed.
			return;
		} else
		{
			//fill items with Consumables from inventory
			items = InventoryDispatcher.ConsumableList();
			//filled on the fly
			visibleItems = new List<HUDConsumableItem>();
			//create buttons following avalible items
			foreach (ConsumableItemData item in items)
			{
				//ignore items with count 0
				if (item.count <= 0)
				{
					continue;
				}  
				
				switch (item.group )
				{
				
					case ItemData.ItemGroup.ExtraLife:
						extraLife.itemData = item;
						TestBoughtItem(extraLife, item.count);
						break;
					case ItemData.ItemGroup.Boost1:
						startingBoost1.itemData = item;
						TestBoughtItem(startingBoost1, item.count);
						break;
					case ItemData.ItemGroup.Boost2:
						startingBoost2.itemData = item;
						TestBoughtItem(startingBoost2, item.count);
						break;
					case ItemData.ItemGroup.Boost3:
						startingBoost3.itemData = item;
						TestBoughtItem(startingBoost3, item.count);
						break;
					case ItemData.ItemGroup.Fairy:
						fairyItem = item;
					// Owning a fairy item calls EnableContinue(false); the fairy is kept for
					// GetFairyItem and gets no HUD button.
					AvatarChangesManager.EnableContinue(false);
						break;
				}
				
			}
		}

		AlignItems();
	}
	public void Hide()
	{
		if (!showing)
		{
			return;
		}
		
		showing = false;
		
		//diable all items
		foreach (HUDConsumableItem item in visibleItems)
		{
			item.Visible = false;
		}
	}

	
	//used in HUD items for on click callback
	public void UseItem(HUDConsumableItem item)
	{
		UseItem(item, null);
	}
	//used in HUD items for on click callback
	public void UseItem(HUDConsumableItem item, object[] parameters)
	{
		GroupName groupName = FindGroupName(item);
		
		switch (groupName)
		{
			case GroupName.EXTRA_LIFE:
				// Extra life and boost items must pass their value as parameters[0]; the
				// one-argument overload passes null, which only the default branch takes without
				// reading it.
				AvatarChangesManager.EnableExtraLife((int) parameters[0]);
					break;
			case GroupName.STARTING_BOOST1:
				AvatarChangesManager.EnableStartingBoost((int) parameters[0]);
					break;
			case GroupName.STARTING_BOOST2:
				AvatarChangesManager.EnableStartingBoost((int) parameters[0]);
					break;
			case GroupName.STARTING_BOOST3:
				AvatarChangesManager.EnableStartingBoost((int) parameters[0]);
					break;
			default:
					AvatarChangesManager.EnableContinue(true);
					break;
		}
		
		if (groupName != GroupName.NULL)
		{
			// The items are marked not playable at once and hidden 1.5 seconds later.
			WaitAndHideGroup(groupName, 1.5f, true);			
		}
	}



	private void AlignItems()
	{
		int total = visibleItems.Count;
		
		float myWidth = Screen.width * buttonDistance;
		//first item start position
		float firstStartTransform = -((total - 1) * myWidth) / 2f;
		//start position temp
		float startTransform = firstStartTransform;
		
		//align itens and apply their gap
		foreach (HUDConsumableItem item in visibleItems)
		{
			item.Alignment = startTransform + myTransform.position.x;
			startTransform += myWidth;
		}
	}
	private void WaitAndHideGroup (GroupName groupName, float time, bool disable)
	{
		List<HUDConsumableItem> items = groupedItems[groupName];
		
		if (items == null)
		{
			return;
		}
		
		if (disable)
		{
			foreach (HUDConsumableItem item in items)
			{
				item.Playable = false;
			}
		}
		object[] parameters = new object[]{items, time};
		// The string overload of StartCoroutine passes a single argument, so the list and the
		// delay travel together in one object array.
		StartCoroutine("HideGroup", parameters);
	}
	private IEnumerator HideGroup(object[] param){
		yield return new WaitForSeconds((float) param[1]);
		
		List<HUDConsumableItem> items = (List<HUDConsumableItem>) param[0];
		foreach (HUDConsumableItem item in items)
		{	
			visibleItems.Remove(item);
			item.Visible = false;
		}
		AlignItems();
	}


	//just a filter for not hidden if itens ammount <= 0
	private void TestBoughtItem(HUDConsumableItem item, int amount)
	{
		if (amount <= 0)
		{
			return;
		}
		
		item.BoughtItem(amount);
		
		//not on list
		if (!visibleItems.Contains(item))
		{
			visibleItems.Add(item);
		}
	}
	
	private GroupName FindGroupName(HUDConsumableItem item)
	{
		GroupName groupName = GroupName.NULL;
		bool found 			= false;
		
		
		foreach (KeyValuePair<GroupName, List<HUDConsumableItem>> value in groupedItems)
		{
			// Stops the outer loop once the inner loop has found a match; an item that is in no
			// group yields NULL.
			if (found){
				break;
			} 
				
			foreach (HUDConsumableItem groupedItem in value.Value)
			{
				if (groupedItem == item)
				{
					groupName = value.Key;
					found = true;

					break;
				}
			}
		}
		
		return groupName;
	}
	public enum GroupName
	{
		NULL,
		STARTING_BOOST1,
		STARTING_BOOST2,
		STARTING_BOOST3,
		EXTRA_LIFE,
	}
}
