/*
 * Turns raw pointer events from the UIRadioBtn on this object into simpler events. PRESS raises
 * OnPress, RELEASE or TAP raises OnRelease(true), and RELEASE_OFF or MOVE_OFF raises
 * OnRelease(false). Awake registers the input delegate and OnDestroy removes it again.
 */
using UnityEngine;

public class ControlRadioButton : MonoBehaviour
{
	UIRadioBtn button = null;
	
	public event OnPressHandler OnPress = null;
	public event OnReleaseHandler OnRelease = null;
	public delegate void OnPressHandler();
	public delegate void OnReleaseHandler(bool on);
	private bool pressed;
	
	void Awake()
	{
		pressed = false;
		button = transform.GetComponent<UIRadioBtn>();
		button.AddInputDelegate(OnClick);
	}
	
	void OnDestroy()
	{
		button.RemoveInputDelegate(OnClick);
	}

	void OnClick(ref POINTER_INFO ptr)
	{
		switch(ptr.evt)
		{
			case POINTER_INFO.INPUT_EVENT.PRESS:
				pressed = true;
	
				if(OnPress != null)
				{
					OnPress();
				}
				break;
				
			case POINTER_INFO.INPUT_EVENT.RELEASE:
			case POINTER_INFO.INPUT_EVENT.TAP:
				if(pressed)
				{
					// A release after a press on this button is rewritten to TAP; ptr is passed by
					// ref, so the caller sees the changed event.
					ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
				}
				pressed = false;
				if(OnRelease != null)
				{
					OnRelease(true);
				}
				break;
			
			case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
			case POINTER_INFO.INPUT_EVENT.MOVE_OFF:
				pressed = false;
				if(OnRelease != null)
				{
					OnRelease(false);
				}
				break;
		}
	}
}
