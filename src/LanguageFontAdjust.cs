/*
 * Switches a SpriteText to the font LanguageManager maps to its current material, copying spacing
 * and scaling character size. Init runs once, guarded by hasInited, so callers may run it early
 * and Start then skips it.
 */
using UnityEngine;

public class LanguageFontAdjust : MonoBehaviour 
{
	protected SpriteText spriteText;
	protected bool hasInited;
	protected bool updateText = true;	
	
	protected virtual void Start()
	{
		if( hasInited ) return;
		
		Init();
	}
	
	public virtual void Init()
	{
		if( hasInited ) return;
		
		FindReferences();
		UpdateTextProperties();
		
		hasInited = true;
	}
	
	protected virtual void FindReferences()
	{
		if( !spriteText )
		{
			spriteText = GetComponent<SpriteText>();
		}
	}
	
	protected void UpdateTextProperties()
	{
		RegionFont regionFont = LanguageManager.GetFont( spriteText.renderer.sharedMaterial );
		// A material with no mapped font leaves the text unchanged.
		if( !regionFont ) return;
		
		spriteText.SetFont( regionFont.coordinates, regionFont.material );
		spriteText.SetLineSpacing( regionFont.lineSpacing );
		spriteText.characterSpacing = regionFont.characterSpacing;
		spriteText.SetCharacterSize( spriteText.characterSize * regionFont.characterSizeMultipler );
		spriteText.CalcSize();
	}
}
