/*
 * Builds the store scroll list from the inventory dispatcher's data and rebuilds it after changes.
 * StartList adds a consumables header and one row per consumable. It then adds an optional free
 * social-network row, an equipment header and one row per available equipment. Bought equipment
 * uses the equip prefab and the rest the item prefab. Each row for sale is registered under a
 * sequential id in sellingItens, which the popup reads back through GetSellingItem. UpdateList
 * clears everything and reruns StartList. Static calls reach the instance found lazily or set in
 * Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryEquipmentManager : MonoBehaviour 
{
	public Transform equipPrefab;
	public Transform itemPrefab;
	public Transform itemTitlePrefab;
	public Transform equipTitlePrefab;
	public UIScrollList scrollList;
	public Popup popup;
	public SpriteText credits;
	public Material facebookFreeItem;
	
	/// <summary>
	/// Holds the Equipment components of bought rows only, for UnequipAll; StartList replaces it on
	/// each build.
	/// </summary>
	protected List<Equipment> equipments;
	
	/// <summary>
	/// Maps selling id to the row's Item. Ids restart at 0 on every rebuild, so an id only refers
	/// to a row in the current list.
	/// </summary>
	public Dictionary<int, Item> sellingItens { get; set; }
	
	static InventoryEquipmentManager _instance;
	
	static InventoryEquipmentManager Instance 
	{
		get 
		{
			if( _instance == null ) 
				_instance = FindObjectOfType(typeof(InventoryEquipmentManager)) as InventoryEquipmentManager;

			return _instance;
		}
	}
	
	void Awake () 
	{
		_instance = this;
	}
	
	void Start () 
	{
		StartList();
	}
	
	public static Item GetSellingItem(int id)
	{
		if (Instance == null)
			return null;
		
		// The Dictionary indexer throws KeyNotFoundException for an id not registered in the
		// current list.
		return Instance.sellingItens[id];
	}
	
	//	rebuilds the list keeping the selected entry
	public static void UpdateList()
	{
		if (Instance == null)
			return;
		
		Instance.scrollList.enabled = false;
		Instance.equipments.Clear();
		Instance.sellingItens.Clear();
		
		// The selection is kept by position, not identity. After the rebuild the same index can
		// hold another row; for example, claiming the free row removes it and shifts later rows up
		// by one.
		int selectedIndex = -1;
		IUIListObject selected = Instance.scrollList.SelectedItem;
		
		if (selected != null)
			selectedIndex = Instance.scrollList.SelectedItem.Index;
		
		Instance.scrollList.ClearList(true);
		Instance.StartList();
		
		if (selected == null)
			return;
		
		Instance.scrollList.SetSelectedItem(selectedIndex);
		
		// The null check covers an old index that selects nothing in the new list.
		if (Instance.scrollList.SelectedItem != null)
			Instance.scrollList.SelectedItem.GotFocus();
	}
	
	public static void UpdateCoins()
	{
		if (Instance == null)
			return;
		
		Instance.credits.Text = Profile.TotalCoins.ToString();
	}
	
	public static void UnequipAll()
	{
		if (Instance == null)
			return;
		
		// Only bought rows are in equipments, so rows for sale are not touched.
		for (int i = 0; i < Instance.equipments.Count; i++)
			Instance.equipments[i].Unequip();
	}
	
	//	---------------------------------------------------------------------
	//	PRIVATE METHODS
	//	---------------------------------------------------------------------
	
	void StartList()
	{
		UpdateCoins();
		
		var consumables = InventoryDispatcher.ConsumableList();
		var availableEquipments = InventoryDispatcher.AvailableEquipments();
		
		equipments = new List<Equipment>();
		sellingItens = new Dictionary<int, Item>();
		// RegisterSellingItem increments this counter. With three consumables they get ids 0, 1
		// and 2, and the first unbought equipment gets 3.
		int nextItemID = 0;
		
		//	consumables
		scrollList.AddItem(Spawn(itemTitlePrefab).gameObject);
		
		foreach (var consumable in consumables)
		{
			Transform entry = Spawn(itemPrefab);
			
			var descriptionText = entry.FindChild("Description").GetComponent<LanguageText>();
			var discountSign = entry.FindChild("Discount");
			
			entry.FindChild("Name").GetComponent<LanguageText>().textKey = consumable.itemName;
			descriptionText.textKey = consumable.description;
			// Init runs before the SpriteText is read, so the count is appended after the text
			// Init sets; a count of 3 adds " 3".
			descriptionText.Init();
			
			var descriptionSprite = descriptionText.GetComponent<SpriteText>();
			descriptionSprite.Text = descriptionSprite.Text + " " + consumable.count.ToString();
			Debug.Log(descriptionSprite.Text);
			
			entry.FindChild("Price").GetComponent<SpriteText>().Text = consumable.price.ToString();
			entry.FindChild("Discount/Percent").GetComponent<SpriteText>().Text = string.Empty;
			entry.FindChild("Box").renderer.material = consumable.icon;
			discountSign.gameObject.SetActiveRecursively(false);
			entry.FindChild("ExtraInfo").renderer.enabled = false;
			
			RegisterSellingItem(entry, consumable, ref nextItemID);
			scrollList.AddItem(entry.gameObject);
		}
		
		//	free item offered once for the social network
		if (!Profile.ItemFromFacebook)
		{
			// This row is not passed to RegisterSellingItem, so it has no selling id. Item.ClickMe
			// recognises it by its name key instead.
			Transform entry = Spawn(itemPrefab);
			
			var priceText = entry.FindChild("Price").GetComponent<SpriteText>();
			
			entry.FindChild("Name").GetComponent<LanguageText>().textKey = "FacebookFreeItem";
			entry.FindChild("Description").GetComponent<LanguageText>().textKey = "FacebookFreeItemDesc";
			entry.FindChild("Box").renderer.material = facebookFreeItem;
			priceText.gameObject.SetActiveRecursively(false);
			entry.FindChild("Discount/Percent").gameObject.SetActiveRecursively(false);
			entry.FindChild("Discount").gameObject.SetActiveRecursively(false);
			entry.FindChild("ExtraInfo").renderer.enabled = true;
			priceText.renderer.enabled = false;
			entry.FindChild("CoinSymbol").renderer.enabled = false;
			
			scrollList.AddItem(entry.gameObject);
		}
		
		//	equipments
		scrollList.AddItem(Spawn(equipTitlePrefab).gameObject);
		
		foreach (var equip in availableEquipments)
		{
			Transform entry;
			
			// AvailableEquipments returns bought items before unbought ones, so within the
			// equipment section owned rows come first.
			if (equip.bought)
			{
				entry = Spawn(equipPrefab);
				
				entry.FindChild("Name").GetComponent<LanguageText>().textKey = equip.itemName;
				entry.FindChild("Description").GetComponent<LanguageText>().textKey = equip.littleDescription;
				entry.FindChild("Checkbox").renderer.material = equip.icon;
				
				var equipment = entry.GetComponent<Equipment>();
				entry.FindChild("Button").GetComponent<LanguageToogleButton>().Init();
				entry.GetComponent<Invetory>().itemData = equip;
				
				// Items flagged equipped are put in the Equip state as they are built.
				if (equip.equipped)
					equipment.Equip();
				
				equipments.Add(equipment);
			}
			else
			{
				// Unbought equipment uses the consumable row layout and is sold through the popup
				// in the same way.
				entry = Spawn(itemPrefab);
				
				entry.FindChild("ExtraInfo").renderer.enabled = false;
				entry.FindChild("Name").GetComponent<LanguageText>().textKey = equip.itemName;
				entry.FindChild("Description").GetComponent<LanguageText>().textKey = equip.littleDescription;
				entry.FindChild("Price").GetComponent<SpriteText>().Text = equip.price.ToString();
				entry.FindChild("Discount/Percent").GetComponent<SpriteText>().Text = string.Empty;
				entry.FindChild("Box").renderer.material = equip.icon;
				entry.FindChild("Discount").gameObject.SetActiveRecursively(false);
				
				RegisterSellingItem(entry, equip, ref nextItemID);
			}
			
			scrollList.AddItem(entry.gameObject);
		}
		
		// The list is enabled only after all rows are added. UpdateList disables it before
		// clearing.
		scrollList.enabled = true;
	}
	
	Transform Spawn(Transform prefab)
	{
		return Instantiate(prefab, Vector3.zero, Quaternion.identity) as Transform;
	}
	
	//	links the entry to the popup and stores it with the next selling id
	void RegisterSellingItem(Transform entry, ItemData data, ref int nextItemID)
	{
		// The id is read before the increment, so the dictionary key and itemID are the same
		// value. The row's Invetory component also gets the data for later lookups.
		var item = entry.GetComponent<Item>();
		item.popup = popup;
		sellingItens.Add(nextItemID, item);
		item.itemID = nextItemID++;
		entry.GetComponent<Invetory>().itemData = data;
	}
}
