/*
 * Tutorial step that unblocks the HUD attack button while its hint is shown, ends on the first
 * attack press, and blocks attack again.
 */
using UnityEngine;

public class AttackTutorialTrigger : TutorialTrigger
{
	protected override void AddEvent()
	{
		HUD.OnAttackButtonAction += OnAttackPress;
		HUD.Instance.onAttackBlocked = false;
	}

	protected override void RemoveEvent()
	{
		HUD.OnAttackButtonAction -= OnAttackPress;
		HUD.Instance.onAttackBlocked = true;
	}
	
	protected void OnAttackPress(bool pressed)
	{
		if(pressed)
		{
			Desactive();
		}
	}

}
