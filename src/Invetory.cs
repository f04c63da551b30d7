/*
 * Abstract base for list-row components. It holds the ItemData a row shows and the label and
 * unequip operations that subclasses implement.
 */
using UnityEngine;

public abstract class Invetory : MonoBehaviour 
{
	public ItemData itemData;
	
	public SpriteText itemName 	{ get; set; }
	public SpriteText itemDescription 	{ get; set; }
	public SimpleSprite icon		{ get; set; }
	
	public abstract void Init(string name, string description, string price);
	public abstract void Init(string name, string description);
	public abstract void Unequip();
}
