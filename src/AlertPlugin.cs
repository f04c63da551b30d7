/*
 * Thin wrapper over the EtceteraAndroid plugin: it attaches and detaches click listeners on
 * EtceteraAndroidManager and forwards alert, review and progress-dialog calls unchanged, passing
 * false as the last review argument.
 */
using UnityEngine;
using System;

public class AlertPlugin
{
	public void AddAlertClickEvent(Action<string> action)
	{
		EtceteraAndroidManager.alertButtonClickedEvent += action;
	}

    public void RemoveAlertClickEvent(Action<string> action)
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= action;
    }

	public void ShowMessage(string _title, string _message, string _positiveButton)
	{
        EtceteraAndroid.showAlert(_title, _message, _positiveButton);
	}

	public void ShowMessage(string _title, string _message, string[] _buttons)
	{
        // Needs at least two entries; the first becomes the first button and anything past the
        // second is ignored.
        EtceteraAndroid.showAlert(_title, _message, _buttons[0], _buttons[1]);
	}

    public void AskForReviewNow(string title, string message, string appPackageName)
    {
        EtceteraAndroid.askForReviewNow( title, message, appPackageName, false );
    }
    public void AskForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, string appPackageName )
    {
        EtceteraAndroid.askForReview(launchesUntilPrompt, hoursUntilFirstPrompt, hoursBetweenPrompts, title, message, appPackageName, false );
    }

	/// <summary>
	/// Both texts default to empty, so Alert's parameterless call shows a dialog with no title or
	/// message.
	/// </summary>
	public void ShowWaitWindow(string _title = "", string _message = "")
	{
        EtceteraAndroid.showProgressDialog( _title, _message );
	}
	public void HideWaitWindow()
	{
        EtceteraAndroid.hideProgressDialog();
	}
}
