/*
 * Completes a store purchase from a popup. When the coins are short it asks the player to buy a
 * coin package. Otherwise it buys the item through ItemStore, as equipment with its level or as a
 * consumable by group. It then refreshes the label, hides the popup, updates the equipment list
 * and, one frame later, has the popup find its colliders again.
 */
using UnityEngine;
using System.Collections;

public class BuyItemManager : MonoBehaviour {
	public Popup popup;
	public UIButton buyButton;
	public string itemName;
	public int price;
	public SpriteText credits;
	public ItemData itemData;
	
	public void EnableBuyButton()
	{
		Debug.Log("BuyItemManager.EnableBuyButton");
		buyButton.controlIsEnabled = true;
	}
	
	public void Buy()
	{
		Debug.Log("BuyItemManager.Buy");
		// Coins are parsed from the label text rather than Profile, so thousands separators such
		// as "1,500" are accepted under the invariant culture.
		int playerCoins = int.Parse(
			credits.PlainText, 
			System.Globalization.NumberStyles.Integer | System.Globalization.NumberStyles.AllowThousands, 
			System.Globalization.CultureInfo.InvariantCulture);
		
		if(playerCoins < price)
		{
			Alert.AskToBuyPackage();
			return;
		}
		
		//Buy equip
		if(itemData as EquipmentItemData)
		{
			EquipmentItemData equip = itemData as EquipmentItemData;
			ItemStore.BuyEquipment(equip.group, equip.level);
		}
		else
		{
			ItemStore.BuyConsumable(itemData.group);
		}
		
		credits.Text = Profile.TotalCoins.ToString();
		popup.HidePopup();
		InventoryEquipmentManager.UpdateList();
		StartCoroutine(WaitAndFindColliders());
	}
	
	IEnumerator WaitAndFindColliders()
	{
		Debug.Log("BuyItemManager.WaitAndFindColliders");
		yield return null;
		popup.FindColliders();
	}
}
