/*
 * Pickup that gives the player the next equipment group from randomEquips in turn and shows it.
 * The first instance to wake becomes the static reference used by UseRandomEquipInGame.
 */
using UnityEngine;

using ItemGroup = ItemData.ItemGroup;

public class RandomEquip : Pickup {

	// PRIVATE
	static RandomEquip 	instance = null;

	public ItemData.ItemGroup[] randomEquips;
	public int amountByEquip = 1;

	override protected void Awake() {
		base.Awake();
		if( !instance ) {
			instance = this;
		}
	}

	override protected void OnTriggerEnter( Collider other ) {
		base.OnTriggerEnter( other );

		if( other.gameObject.tag == "Player" ) {
			ItemGroup randomEquipProfile = GetRandomEquip();

			AvatarChangesManager.Instance.EquipmentPicked( randomEquipProfile );
			RandomEquipInfo.Instance.Show( randomEquipProfile );
		}
	}

	public ItemData.ItemGroup GetRandomEquip() {
		// The pick is sequential: the stored counter is incremented and taken modulo the array
		// length, so with 3 groups and a stored 4 the index is 5 % 3 = 2.
		int lastRandomEquipPicked = Profile.LastRandomEquipPicked + 1;
		
		Profile.LastRandomEquipPicked = lastRandomEquipPicked;
		
		int randomIndex = lastRandomEquipPicked;
		randomIndex %= randomEquips.Length;
		
		return randomEquips[ randomIndex ];
	}

	static public bool UseRandomEquipInGame() {
		if ( !instance ) return false;
		return 
			Profile.LastRandomEquipPicked < ( instance.randomEquips.Length * instance.amountByEquip ) &&
			!InventoryDispatcher.EquippedEquipment();
	}
}
