/*
 * Runs a purchase dialog for one selling item while blocking input behind it. ShowPopup(int) looks
 * up the item by instance ID, copies its name, price, icon and description, compares parsed
 * credits with the price to show either the buy button or the no-coins message, and hands name,
 * price and data to buyManager. Block and Unblock disable or re-enable the same colliders, toggle
 * list scrolling, recolor the credit label and move the status object by opposite z offsets.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class Popup : MonoBehaviour 
{
	public static Popup instance;
	public UIScrollList scrollList;
	public UIBtnLoadScene back;
	public UIBtnLoadScene getCoins;
	public SpriteText youHave;
	public SpriteText credits;
	public SpriteText noCoins;	
	public GameObject status;
	public BuyItemManager buyManager;
	public SpriteText itemName { get; set; }
	public SpriteText itemPrice { get; set; }
	public SimpleSprite itemIcon { get; set; }
	public LanguageText fullDescription { get; set; }
	
	protected Item item;
	private UIButton buy;
	public List<BoxCollider> collidersToBlock;
	private Vector3 getCoinsPosition;
		
	private void Awake()
	{
		instance = this;
		// Stored before anything moves getCoins, so HidePopup and the affordable-item path can put
		// it back here.
		getCoinsPosition = getCoins.transform.position;		
		itemName = transform.FindChild( "Name" ).GetComponent<SpriteText>();
		itemPrice = transform.FindChild("Price").GetComponent<SpriteText>();
		itemIcon  = transform.FindChild("Item").GetComponent<SimpleSprite>();
		fullDescription = transform.FindChild("FullText").GetComponent<LanguageText>();
		buy = transform.FindChild("BuyButton").GetComponent<UIButton>();
		HidePopup();
	}
	
	/// <summary>
	/// Rebuilds the list from scratch with the BoxCollider of each UIListItem and UIStateToggleBtn
	/// under the scroll list; objects without one are skipped.
	/// </summary>
	public void FindColliders()
	{
		UIListItem[] listItens;
		UIStateToggleBtn[] toggleItens;
		listItens   = scrollList.gameObject.GetComponentsInChildren<UIListItem>();
		toggleItens = scrollList.gameObject.GetComponentsInChildren<UIStateToggleBtn>();
		
		collidersToBlock = new List<BoxCollider>();
		for( int i = 0; i < listItens.Length; i++ )
		{
			BoxCollider box = listItens[i].gameObject.GetComponent<BoxCollider>();
			if( box )
				collidersToBlock.Add( box );
		}
		for( int i = 0; i < toggleItens.Length; i++ )
		{
			BoxCollider box = toggleItens[i].gameObject.GetComponent<BoxCollider>();
			if( box )
				collidersToBlock.Add( box );
		}
	}
	
	public void ShowPopup( int instanceID )
	{				
		// Input is blocked and the popup shown before the lookup, so an unknown ID returns with
		// the popup open and its old contents.
		Block();
		gameObject.SetActiveRecursively( true );
		
		item = InventoryEquipmentManager.GetSellingItem( instanceID );		
		if( item == null ) return;
		
		// Region fonts are applied before the new texts are assigned.
		itemName.GetComponent<LanguageFontAdjust>().Init();
		itemPrice.GetComponent<LanguageFontAdjust>().Init();				
		itemName.Text = item.itemName.Text;
		itemPrice.Text = item.itemPrice.Text;		
		fullDescription.UpdateTextKey( item.itemData.description );
		fullDescription.Init();
		itemIcon.transform.renderer.material = item.icon.transform.renderer.material;
		
		// Both labels use the invariant culture; NumberStyles.Float accepts a sign, decimal point
		// and exponent, but a value with a nonzero fraction cannot become an int and throws.
		int currentCredits = int.Parse( credits.PlainText, NumberStyles.Float, CultureInfo.InvariantCulture );
		int price = int.Parse( itemPrice.PlainText, NumberStyles.Float, CultureInfo.InvariantCulture );
		// Example: 80 credits against a price of 100 hides the buy button and shows noCoins, while
		// 100 against 100 keeps it, since only strictly fewer credits block buying.
		if( currentCredits < price )
		{
			buy.gameObject.SetActiveRecursively( false );
			noCoins.gameObject.active = true;
			FlurryBuyWithoutMoney();
		}
		else
		{
			buy.gameObject.SetActiveRecursively( true );
			getCoins.transform.position = getCoinsPosition;
			noCoins.gameObject.active = false;
		}
		
		buyManager.itemName = item.itemName.Text;		
		buyManager.price = price;
		buyManager.itemData = item.itemData;
	}
	
	private void FlurryBuyWithoutMoney()
	{
		Dictionary<string,string> itemParams = new Dictionary<string,string>(); 
		EquipmentItemData itemEquipmentData = item.itemData as EquipmentItemData;
		if( itemEquipmentData )
		{
			itemParams.Add( "Item", itemEquipmentData.littleDescription );
		}
		else
		{
			itemParams.Add( "Item", item.itemData.name );
		}
	}
	
	public void ShowPopup()
	{
		Block();
		gameObject.SetActiveRecursively( true );
	}
	
	public void HidePopup()
	{
		Unblock();
		getCoins.transform.position = getCoinsPosition;
		gameObject.SetActiveRecursively( false );
	}
	
	private void Block()
	{
		Collider collider = getCoins.collider;
		if( collider )
			collider.enabled = false;
		youHave.SetColor( new Color( 0.5f, 0.9529f, 0.1176f, 1f ) );
		scrollList.touchScroll = false;
		// Unblock translates by +5, so each Block needs one matching Unblock to return status to
		// its starting depth.
		status.transform.Translate( 0f, 0f, -5f );
		if( back.GetComponent<BoxCollider>() != null )
			back.GetComponent<BoxCollider>().enabled = false;
		// Each list item's own collider is disabled, plus the second BoxCollider in its hierarchy
		// when it has more than one.
		for( int i = 0; i < scrollList.sceneItems.Length; i++ )
		{
			GameObject listItem = scrollList.sceneItems[i];
			listItem.GetComponent<BoxCollider>().enabled = false;
			BoxCollider[] colliders = listItem.GetComponentsInChildren<BoxCollider>();
			if( colliders.Length > 1 )
			{
				colliders[1].enabled = false;
			}
		}		
		// The list is filled on first use; once it holds entries it is not refreshed, so objects
		// created later are not covered.
		if( collidersToBlock == null || collidersToBlock.Count == 0 )
		{
			FindColliders();
		}
		foreach( BoxCollider colliderToBlock in collidersToBlock )
		{
			if( colliderToBlock )
				colliderToBlock.enabled = false;
		}
	}
	
	private void Unblock()
	{
		Collider collider = getCoins.collider;
		if( collider )
			collider.enabled = true;
		youHave.SetColor( new Color( 0.2863f, 0.1451f, 0.0745f, 1f ) );
		scrollList.touchScroll = true;
		status.transform.Translate( 0f, 0f, 5f );
		if( back.GetComponent<BoxCollider>() != null )
			back.GetComponent<BoxCollider>().enabled = true;
		for( int i = 0; i < scrollList.sceneItems.Length; i++ )
		{
			GameObject listItem = scrollList.sceneItems[i];
			listItem.GetComponent<BoxCollider>().enabled = true;
			BoxCollider[] colliders = listItem.GetComponentsInChildren<BoxCollider>();
			if( colliders.Length > 1 )
			{
				colliders[1].enabled = true;
			}
		}		
		if( collidersToBlock == null || collidersToBlock.Count == 0 )
		{
			FindColliders();
		}
		foreach( BoxCollider colliderToBlock in collidersToBlock )
		{
			if( colliderToBlock )
				colliderToBlock.enabled = true;
		}
	}
	
}
