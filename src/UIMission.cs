/*
 * Displays one mission: the title, description and icon setters write to components cached in
 * Awake from the assigned child objects, and Check and ShowCoins toggle the icon's checkbox and
 * the coin display. Each setter ignores the call when its object is not assigned.
 */
using UnityEngine;

public class UIMission : MonoBehaviour 
{
	public GameObject title;
	public GameObject description;
	public GameObject icon;
	public GameObject coins;
	
	private LanguageFontAdjust titleFontAdjust;
	private SpriteText titleSpriteText;
	private LanguageFontAdjust descriptionFontAdjust;
	private SpriteText descriptionSpriteText;
	private Renderer iconRenderer;
	private Checkbox iconCheckbox;
	private SpriteText coinsSpriteText;
	
	public string Title
	{
		set
		{
			if( !title ) return;
			
			// The region font is applied before the text is set, so the new text is laid out in
			// it; Init does nothing after its first call.
			titleFontAdjust.Init();
			titleSpriteText.Text = value;
		}
	}
	
	public string Description
	{
		set
		{
			if( !description ) return;
			
			descriptionFontAdjust.Init();
			descriptionSpriteText.Text = value;
		}
	}
	
	public Material Icon
	{
		set
		{
			if( !icon ) return;
			
			iconRenderer.material = value;
		}
	}
	
	private void Awake()
	{
		if( title )
		{
			titleFontAdjust = title.GetComponent<LanguageFontAdjust>();
			titleSpriteText = title.GetComponent<SpriteText>();
		}
		if( description )
		{
			descriptionFontAdjust = description.GetComponent<LanguageFontAdjust>();
			descriptionSpriteText = description.GetComponent<SpriteText>();
		}
		if( icon )
		{
			iconRenderer = icon.transform.renderer;
			iconCheckbox = icon.GetComponent<Checkbox>();
		}
	}
	
	public void Check( bool check )
	{
		if( check ) iconCheckbox.Check();
		else iconCheckbox.Uncheck();
	}
	
	public void ShowCoins( bool active )
	{
		if( coins )
		{
			coins.SetActiveRecursively( active );
		}
	}
}
