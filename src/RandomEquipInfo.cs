/*
 * Shows a popup with the large icon, title and description of the weapon equipment for an item
 * group while the game is paused. Show pauses, blocks the HUD and schedules Hide after timeShowing
 * and AllowDisable after timeToAllowDisabled through FakeDeltaTime. Hide undoes the pause and the
 * block.
 */
using UnityEngine;

public class RandomEquipInfo : MonoBehaviour {
	
	static RandomEquipInfo instance;
	
	public static RandomEquipInfo Instance{
		get{
			if ( !instance ) {
				instance = (RandomEquipInfo) GameObject.FindObjectOfType(typeof(RandomEquipInfo));
			}
			return instance;
		}
	}
	
	public GameObject background;
	public GameObject icon;
	public GameObject texts;

	public LanguageText titleText;
	public LanguageText descriptionText;
	
	public float timeShowing = 3f;
	public float timeToAllowDisabled = 3f;
	
	public bool showing;
	
	bool allowedToDisable;
	
	public float maxIconWidth = 300;
	
	void Awake()
	{
		instance = this;
	}
	
	void Update()
	{
		// Once AllowDisable has run, the first new touch closes the popup early.
		if ( showing && allowedToDisable ) {
			bool shouldDisable = false;
			if ( Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Began ) {
				shouldDisable = true;
			}
			if ( shouldDisable ) {
				Hide ();
			}
		}
	}
	
	public void Show (ItemData.ItemGroup group)
	{
		GameManager.Pause ( true );
		HUD.Instance.Block ();
		background.SetActiveRecursively ( true );
		texts.SetActiveRecursively ( true );
		EquipmentItemData equip = InventoryDispatcher.EquipmentByType(group, MyInventory.ItemUsage.Weapon);
		icon.renderer.sharedMaterial.mainTexture = equip.largeIcon;
		SimpleSprite simpleSprite = icon.GetComponent<SimpleSprite>();
		Vector2 dim = new Vector2(equip.largeIcon.width, equip.largeIcon.height);
		Vector2 wh = dim;
		// Only width is capped, keeping aspect: a 600x400 icon with a 300 cap gives a ratio of 0.5
		// and shows at 300x150. Narrower icons keep their native size.
		if ( wh.x > maxIconWidth ) {
			float ratio = maxIconWidth / wh.x;
			wh.x = maxIconWidth;
			wh.y = wh.y * ratio;
		}
		simpleSprite.width = wh.x;
		simpleSprite.height = wh.y;
		// Sprite pixel data uses the original texture size; only the displayed width and height
		// are scaled.
		simpleSprite.lowerLeftPixel.y = dim.y;
		simpleSprite.pixelDimensions = dim;
		icon.active = true;
		// gotEquipTexts needs at least two keys: title first, then description.
		titleText.UpdateTextKey ( equip.gotEquipTexts[0] );
		descriptionText.UpdateTextKey ( equip.gotEquipTexts[1] );
		showing = true;
		allowedToDisable = false;
		FakeDeltaTime.Invoke ( this, "Hide", timeShowing );
		FakeDeltaTime.Invoke ( this, "AllowDisable", timeToAllowDisabled );
	}
	
	void Hide ()
	{
		GameManager.Pause ( false );
		HUD.Instance.Unblock ();
		background.SetActiveRecursively ( false );
		texts.SetActiveRecursively ( false );
		icon.SetActiveRecursively ( false );
		showing = false;
	}
	
	void AllowDisable ()
	{
		allowedToDisable = true;
	}
}
