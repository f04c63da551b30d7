/*
 * Tutorial step that unblocks move input while its hint is shown, ends on the first move press,
 * and blocks move input again.
 */
using UnityEngine;

public class JumpTutorialTrigger : TutorialTrigger
{
	protected override void AddEvent()
	{
		HUD.OnMoveButtonAction += OnMovePress;
		HUD.Instance.onMoveBlocked = false;
	}

	protected override void RemoveEvent()
	{
		HUD.OnMoveButtonAction -= OnMovePress;
		HUD.Instance.onMoveBlocked = true;
	}
	
	protected void OnMovePress(bool pressed)
	{
		if(pressed)
		{
			Desactive();
		}
	}

}
