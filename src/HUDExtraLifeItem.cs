/*
 * HUD item for an extra life. While the game is unpaused it moves each frame, and F1 consumes it
 * when its count is nonzero. Its effect hands newLife to the controller. It can be used only in
 * Running or StartingBoost mode.
 */
using UnityEngine;

public class HUDExtraLifeItem : HUDConsumableItem {
	public int newLife;
	
	protected override void Update (){
		if (GameManager.isPaused()){
            return;
        }
		
		Move ();
		
		//block use if use
		if (itemData == null || itemData.count == 0)
		{
			return;
		}
		
		if (Input.GetKeyDown (KeyCode.F1))
		{
			ConsumeItem ();
		}
	}
	public override void ItemEffect()
	{
		 HUDConsumableItensControl.Instance.UseItem (this, new object[1] {newLife});
	}
	public override bool AllowToUse (){
		if (Character.Instance.mode != Character.Mode.Running && Character.Instance.mode != Character.Mode.StartingBoost)
		{
			return false;
		}
		return true;
	}

}
