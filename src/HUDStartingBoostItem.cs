/*
 * HUD item for a starting boost. Levels 1, 2 and 3 are consumed with F2, F3 and F4 while the game
 * is unpaused and the count is nonzero. The effect passes the level to the controller.
 */
using UnityEngine;

public class HUDStartingBoostItem : HUDConsumableItem 
{
	public int startingBoostLevel;
	
	
	protected override void Update (){
		if (GameManager.isPaused()){
            return;
        }
		Move ();
		
		//block use
		if (itemData == null || itemData.count == 0)
		{
			return;
		}
		if (startingBoostLevel == 1 && Input.GetKeyDown (KeyCode.F2))
		{
			ConsumeItem();
		} else if (startingBoostLevel == 2 && Input.GetKeyDown (KeyCode.F3))
		{
			ConsumeItem();
		} else if (startingBoostLevel == 3 && Input.GetKeyDown (KeyCode.F4))
		{
			ConsumeItem();
		}
	}
	public override void ItemEffect()
	{
		 HUDConsumableItensControl.Instance.UseItem (this, new object[1] {startingBoostLevel});
	}
}
