/*
 * Base component for store items: their group, text keys, icon material and prices. price returns
 * normalPrice only.
 */
using UnityEngine;

public class ItemData : MonoBehaviour 
{
	public enum ItemGroup { Amulet, Glove, Mask, Boots, Trampoline, Extension, Fairy, ExtraLife, Boost1, Boost2, Boost3, None}
	public ItemGroup group;
	public string itemName;
	public string description;
	public string offerItemDescription;
	public Material icon;
	public float normalPrice;
	public float thumbstarPrice;
	public bool highlightInStore = false;

	public float price { get { return normalPrice; }}
}
