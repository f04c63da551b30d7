/*
 * Counts the consumables and not-yet-bought equipment priced at or below the player's coins, and
 * shows that number on the counter, hiding the whole object when the count is zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvailableItensCount : MonoBehaviour {
	public SpriteText counter = null;

	// Use this for initialization
	void Start () 
	{
		int amount = 0;
		//Get available itens
		int playerCoins = Profile.TotalCoins;
		
		//Loop
		List<ConsumableItemData> consumables = InventoryDispatcher.ConsumableList();
		foreach ( ConsumableItemData consumable in consumables )
		{
			// A price equal to the coins counts as affordable, e.g. price 100 with 100 coins adds
			// one.
			if( consumable.price <= playerCoins)
			{
				amount++;
			}
		}
	
		List<EquipmentItemData> equips = InventoryDispatcher.AvailableEquipments();
		foreach ( EquipmentItemData equip in equips )
		{
			if(!equip.bought && equip.price <= playerCoins)
			{
				amount++;
			}
		}
		
		//Set
		if(amount <= 0)
		{
			gameObject.SetActiveRecursively(false);
		}
		else
		{
			Destroy(collider);
			counter.Text = amount.ToString();
		}
	}
}
