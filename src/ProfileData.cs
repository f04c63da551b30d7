using System.Collections.Generic;

[System.Serializable]
public class ProfileData {
	public ulong playTime;
	public bool alreadyBoughtItem;
	public int totalDistance;
  	public int bestRun;
	public int totalCoins;

	//to remove distinct when player makes first purchase
	public int tapCoins;
	public int billingCoins;
	
	public bool soundOn = true;
	public bool runTutorial = true;
	public bool adEnabled = true;
	
	//substituting Dictionary<string,bool>
	public List<int> missionsData;
	public List<int> consumableItemsCount;
	/// <summary>
	/// Old format, read once to convert into newEquipmentItemsBought and then cleared.
	/// </summary>
	public List<bool> equipmentItemsBought;
	public List<EquipmentItemData.Data> newEquipmentItemsBought;
	
	/// <summary>
	/// Old format index into the item list, used only while converting.
	/// </summary>
	public int currentEquippedItem;
	public string newCurrentEquippedItem;
	
	
	public bool itemFromFacebook;
	public int lastRandomEquipPicked;
	
	public int timesStarted;
	
	public ulong lastNotifyItemsToBuy;
	
	public ulong playAmount;
	//logged user information needed when it's on-line (network)
	public string mOwnID;
}
