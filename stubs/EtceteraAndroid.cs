// Stand-in for the phone's own dialogs (the EtceteraAndroid plugin, a device): alerts, the
// progress dialog, review prompts and the mail composer are printed; the alert on show keeps
// its buttons until one is tapped.
using System;
using System.Linq;
using UnityEngine;

public static class EtceteraAndroid
{
	internal static string[] buttons = new string[0];
	private static bool progressShown;

	public static void showAlert (string title, string message, string positiveButton)
	{
		showAlert (title, message, positiveButton, null);
	}

	public static void showAlert (string title, string message, string positiveButton, string negativeButton)
	{
		buttons = new[] { positiveButton, negativeButton }.Where (button => button != null).ToArray ();
		Console.WriteLine ("[alert] " + title + ": " + message + " [" + string.Join ("] [", buttons) + "]");
	}

	public static void showProgressDialog (string title, string message)
	{
		Console.WriteLine ("[dialog] " + title + ": " + message);
		progressShown = true;
	}

	public static void hideProgressDialog ()
	{
		progressShown = Log.Change ("dialog", "progress", progressShown, false);
	}

	public static void askForReview (int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
	{
		Console.WriteLine ("[review] after " + launchesUntilPrompt + " launches: " + title);
	}

	public static void askForReviewNow (string title, string message, bool isAmazonAppStore)
	{
		Console.WriteLine ("[review] " + title + ": " + message);
	}

	public static void showEmailComposer (string toAddress, string subject, string text, bool isHTML)
	{
		Console.WriteLine ("[mail] " + subject + ": " + text);
	}
}

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;

	/// <summary>Taps that button of the alert on show, as the player would; says whether it had one.</summary>
	public static bool tapAlertButton (string caption)
	{
		if (!EtceteraAndroid.buttons.Contains (caption))
			return false;
		EtceteraAndroid.buttons = new string[0];
		Console.WriteLine ("[alert] tapped " + caption);
		alertButtonClickedEvent?.Invoke (caption);
		return true;
	}
}
