/*
 * Tutorial step that starts on entering flying mode, not on trigger entry, then unblocks move
 * input and shows its hint. The first move press lifts the pause and the HUD blocks. After
 * maxFlaps presses, or on leaving flying mode, it hides the hint, lets the panel disable itself
 * and turns the tutorial off in the profile.
 */
using UnityEngine;

public class FlapsTutorialTrigger : TutorialTrigger
{
	public int currentFlaps = 0;
	public int maxFlaps = 5;

	public override void OnTriggerEnter (Collider other)
	{
		Transforming.OnEnterFlyingMode+= AddEvent;
	}

	protected override void AddEvent()
	{
		HUD.Instance.onMoveBlocked = false;
		TutorialInfo.Instance.Show(textKey, pause, highlightPosition.position);
		HUD.OnMoveButtonAction += OnMovePress;
		Transforming.OnEnterFlyingMode -= AddEvent;
		Transforming.OnExitFlyingMode += OnExitFlying;
	}
	
	protected override void RemoveEvent()
	{
		HUD.OnMoveButtonAction -= OnMovePress;
		Transforming.OnExitFlyingMode -= OnExitFlying;
	}

	protected void OnMovePress(bool pressed)
	{
		if(!pressed)
			return;
		if(currentFlaps == 0)
		{
			TutorialInfo.Instance.Unpause();
			HUD.Instance.UnblockEvents();
		}
		currentFlaps++;
		if(currentFlaps >= maxFlaps)
		{
			Desactive();
		}
	}

	protected void OnExitFlying()
	{
		Desactive();
	}
	
	protected override void Desactive ()
	{
		base.Desactive ();
		TutorialInfo.Instance.DisableWhenHide();
		Profile.RunTutorial = false;
	}
}
