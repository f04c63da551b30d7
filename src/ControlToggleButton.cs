/*
 * Turns raw pointer events from the UIStateToggleBtn on this object into simpler events. PRESS
 * raises OnPress, RELEASE or TAP raises OnRelease(true), and RELEASE_OFF or MOVE_OFF raises
 * OnRelease(false). The delegate is added in Awake and removed in OnDestroy.
 */
using UnityEngine;

public class ControlToggleButton : MonoBehaviour
{
	UIStateToggleBtn button = null;
	
	public event OnPressHandler OnPress = null;
	public event OnReleaseHandler OnRelease = null;
	public delegate void OnPressHandler();
	public delegate void OnReleaseHandler(bool on);
	private bool pressed;
	
	void Awake()
	{
		pressed = false;
		button = transform.GetComponent<UIStateToggleBtn>();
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
					// A release after a press on this button becomes TAP; since ptr is by ref, the
					// caller sees the rewritten event.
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
