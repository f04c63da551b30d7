/*
 * Serializable product record; its properties expose the inspector fields read-only.
 */
using UnityEngine;

[System.Serializable]
public class Product 
{
	public string id;
	public int coins;
	public float price;

	public string ID
	{ 
		get {return id;}
	}
	public int Coins
	{ 
		get {return coins;}
	}
	public float Price
	{ 
		get {return price;}
	}
}
