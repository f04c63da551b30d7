// Stand-in for EZ GUI's controls: they keep their state and take presses and taps from the host,
// which reach their input delegates and, for a tap, their methodToInvoke.
using System;
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, MOVE_OFF, RELEASE_OFF, DRAG }

	public INPUT_EVENT evt;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public abstract class AutoSpriteControlBase : SpriteRoot
{
	public SpriteText spriteText;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
	public float delay;
	public bool controlIsEnabled = true;

	protected int state;
	EZInputDelegate inputDelegate;

	public int State
	{
		get { return state; }
	}

	public void AddInputDelegate(EZInputDelegate del)
	{
		inputDelegate += del;
	}

	public void RemoveInputDelegate(EZInputDelegate del)
	{
		inputDelegate -= del;
	}

	public virtual void SetState(int s)
	{
		state = s;
	}

	/// <summary>
	/// A finger reaches the control only while it is active, enabled and its collider is on.
	/// </summary>
	public bool Reachable
	{
		get
		{
			if (!gameObject.active || !controlIsEnabled) return false;
			Collider box = GetComponent<Collider>();
			return box == null || box.enabled;
		}
	}

	public bool Press()
	{
		return Send(POINTER_INFO.INPUT_EVENT.PRESS);
	}

	public bool Release()
	{
		return Send(POINTER_INFO.INPUT_EVENT.RELEASE);
	}

	/// <summary>
	/// A press followed by a release on the control.
	/// </summary>
	public bool Tap()
	{
		return Press() && Lift();
	}

	/// <summary>
	/// The finger that pressed the control lifts on it, which EZ GUI reports as a tap.
	/// </summary>
	public bool Lift()
	{
		return Send(POINTER_INFO.INPUT_EVENT.TAP);
	}

	bool Send(POINTER_INFO.INPUT_EVENT evt)
	{
		if (!Reachable) return false;
		POINTER_INFO ptr = new POINTER_INFO();
		ptr.evt = evt;
		OnInput(ref ptr);
		return true;
	}

	/// <summary>
	/// The input delegates first, then what the event does to the control itself, then the method
	/// to invoke.
	/// </summary>
	protected virtual void OnInput(ref POINTER_INFO ptr)
	{
		if (inputDelegate != null)
			inputDelegate(ref ptr);
		Handle(ptr);
		if (ptr.evt == whenToInvoke && scriptWithMethodToInvoke != null && methodToInvoke != "")
			scriptWithMethodToInvoke.Invoke(methodToInvoke, delay);
	}

	protected virtual void Handle(POINTER_INFO ptr)
	{
	}

	protected void ShowLabel(string[] labels, int index)
	{
		if (spriteText != null && labels != null && index >= 0 && index < labels.Length && !string.IsNullOrEmpty(labels[index]))
			spriteText.Text = labels[index];
	}
}

public class UIButton : AutoSpriteControlBase
{
	public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }

	public string[] stateLabels = new string[] { "", "", "", "" };
	public CONTROL_STATE controlState;

	public void SetControlState(CONTROL_STATE s)
	{
		controlState = s;
		SetState((int) s);
		ShowLabel(stateLabels, (int) s);
	}
}

public class UIBtnLoadScene : UIButton
{
	public string scene;

	protected override void OnInput(ref POINTER_INFO ptr)
	{
		base.OnInput(ref ptr);
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && !string.IsNullOrEmpty(scene))
			Application.LoadLevel(scene);
	}
}

public class UIRadioBtn : AutoSpriteControlBase
{
	public bool Value;

	protected override void OnInput(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
			Value = true;
		base.OnInput(ref ptr);
	}
}

/// <summary>
/// A button that steps through named states on each tap.
/// </summary>
public class UIStateToggleBtn : AutoSpriteControlBase
{
	public string[] states = new string[] { "On", "Off" };
	public string[] stateLabels = new string[] { "", "" };

	public string StateName
	{
		get { return states[state]; }
	}

	public override void SetState(int s)
	{
		if (s < 0 || s >= states.Length) return;
		state = s;
		ShowLabel(stateLabels, s);
	}

	public void SetToggleState(string stateName)
	{
		SetState(Array.IndexOf(states, stateName));
	}

	public void SetToggleState(int s)
	{
		SetState(s);
	}

	public void DisableMe()
	{
		controlIsEnabled = false;
	}

	protected override void Handle(POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
			SetState((state + 1) % states.Length);
	}
}
