/*
 * Localizes a button's label: after the base text setup, Init writes a per-state color and the
 * current text into each of the button's state labels, then optionally shrinks the label mesh to
 * fit the button. FindReferences must supply the button and its sprite text first, since both
 * later steps read them.
 */
using UnityEngine;

public class LanguageButton : LanguageText 
{
	[System.Serializable]
	public class ColorChange
	{
		public int stateLabel;
		public Color color;
	}

	protected AutoSpriteControlBase button;
	public ColorChange[] colors;
	public bool adjustSize = true;
	public Color defaultColor = Color.white;
	
	public override void Init()
	{
		base.Init();
		
		UpdateStateLabels();
		
		if( adjustSize )
		{
			AdjustSize();
		}
	}
	
	protected override void FindReferences()
	{
		if( !button )
		{
			button = GetComponent<AutoSpriteControlBase>();
		}
		if( !spriteText )
		{
			spriteText = button.spriteText;
		}
	}
	
	protected virtual void UpdateStateLabels()
	{
		// The cast requires the control to be a UIButton; each state index takes the first
		// ColorChange whose stateLabel matches it, or defaultColor when none does.
		UIButton uiButton = (UIButton) button;
		for( int i = 0; i < uiButton.stateLabels.Length; i++ )
		{
			Color color = defaultColor;
			foreach( ColorChange colorChange in colors )
			{
				if( i == colorChange.stateLabel )
				{					
					color = colorChange.color;
					break;
				}
			}
			uiButton.stateLabels[i] += color + spriteText.text;
			
			if( i == 0 )
			{				
				spriteText.SetColor( color );
			}
		}
	}
	
	protected virtual void AdjustSize()
	{
		Mesh m = spriteText.GetComponent<MeshFilter>().sharedMesh;
		float width = m.bounds.size.x;
		float height = m.bounds.size.y;		
		
		// Example: a 100-unit-wide button leaves 80 units, so a 160-unit-wide text mesh gets a
		// uniform scale of 80 / 160 = 0.5.
		float buttonWidth = button.width - button.width * 0.2f; // 20% margin
		float buttonHeight = button.height - button.height * 0.2f; // 20% margin
		
		if( width > buttonWidth )
		{
			float reduceSize = (buttonWidth / width);
			spriteText.transform.localScale = new Vector3( reduceSize, reduceSize, reduceSize );
		}
		// When both dimensions overflow, the smaller factor is kept.
		if( height > buttonHeight && buttonHeight / height < buttonWidth / width )
		{
			float reduceSize = (buttonHeight / height);
			spriteText.transform.localScale = new Vector3( reduceSize, reduceSize, reduceSize );
		}
	}
}
