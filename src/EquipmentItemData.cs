using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class EquipmentItemData : ItemData 
{
	//	int equips uses the Equipmet enum lenght
	public const int equipsAmount = 6;
	
	public Texture largeIcon;
	public Texture smallIcon;
	public string littleDescription;
	public string[] gotEquipTexts;

	//	SERIALIZABLE DATA	-----------------------------------------------------------

	//	serializable class that has the property
	[Serializable]
	public class Data
	{
		public string profileName;
		public bool bought;
		public bool equipped;
	}

	//	level of this asset
	public int level 		= 0;

	//	if you bought this
	public bool bought 		= false;

	//	if you have it equipped or not
	public bool equipped 	= false;

	//	-------------------------------------------------------------------------------

	public static ItemGroup[] GetEquipNames() 
	{
		// Enum.GetValues keeps declaration order, so the first six ItemGroup values (Amulet
		// through Extension) are the equipment groups; reordering the enum changes this set.
		var equipments = Enum.GetValues(typeof(ItemData.ItemGroup));
		var returnEquipments = new ItemGroup[equipsAmount];
		
		for (int i = 0; i < equipsAmount; i++)
			returnEquipments[i] = (ItemGroup) equipments.GetValue(i);
		
		return returnEquipments;
	}

	public string GetProfileName() 
	{ 
		// Group name plus level, e.g. Glove at level 2 gives "Glove2"; this key identifies the
		// saved Data entry.
		return group + level.ToString(); 
	}

	//	pass the propertys of this instance to the Data (serializable class) and returns it to be serialized
	public Data GetData()
	{
		var rdata = new Data();
		rdata.profileName 	= GetProfileName();
		rdata.bought 		= this.bought;
		rdata.equipped 		= this.equipped;
		return rdata;
	}

	//	restore the properties loaded by the LoadDispatcher to their respective instances
	public void Restore(Data data)
	{
		this.bought 	= data.bought;
		this.equipped 	= data.equipped;
	}

}
