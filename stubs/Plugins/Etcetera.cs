// Stand-in for the native Android alert and rating plug-in: it prints the dialog it would show and
// lets the host click one of its buttons, which raises the manager's event with the button text.
using System;
using UnityEngine;

public static class EtceteraAndroid
{
	/// <summary>
	/// Buttons of the alert on screen; empty when none is shown.
	/// </summary>
	public static string[] alertButtons = new string[0];
	public static bool progressShown;

	public static void showAlert(string title, string message, string positiveButton)
	{
		Show(title, message, new string[] { positiveButton });
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		Show(title, message, new string[] { positiveButton, negativeButton });
	}

	static void Show(string title, string message, string[] buttons)
	{
		alertButtons = buttons;
		Debug.Log("[Alert] " + title + ": " + message + " [" + string.Join("] [", buttons) + "]");
	}

	public static void askForReviewNow(string title, string message, string appPackageName, bool isAmazonAppStore)
	{
		Debug.Log("[Alert] review " + appPackageName + ": " + title + " " + message);
	}

	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, string appPackageName, bool isAmazonAppStore)
	{
		Debug.Log("[Alert] review " + appPackageName + " after " + launchesUntilPrompt + " launches, " + hoursUntilFirstPrompt + " h, every " + hoursBetweenPrompts + " h: " + title + " " + message);
	}

	public static void showProgressDialog(string title, string message)
	{
		progressShown = true;
		Debug.Log("[Alert] progress: " + title + " " + message);
	}

	public static void hideProgressDialog()
	{
		progressShown = false;
		Debug.Log("[Alert] progress hidden");
	}
}

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;

	/// <summary>
	/// Clicks a button of the alert on screen; false when no such button is shown.
	/// </summary>
	public static bool alertButtonClicked(string button)
	{
		if (Array.IndexOf(EtceteraAndroid.alertButtons, button) < 0) return false;
		EtceteraAndroid.alertButtons = new string[0];
		Debug.Log("[Alert] clicked " + button);
		if (alertButtonClickedEvent != null)
			alertButtonClickedEvent(button);
		return true;
	}
}
