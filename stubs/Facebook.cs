// Stand-in for Facebook (a sign-in service): what is asked and posted is printed. A login is
// granted a frame later, as the device's answer would come, unless a test's own call has set
// testRefusal; publishing is granted a frame later to an open session and refused without one.
using System;
using UnityEngine;

public class Facebook
{
	public static readonly Facebook instance = new Facebook ();

	/// <summary>Set by a test alone: the reason the logins are refused.</summary>
	public static string testRefusal;
	private bool sessionOpen;

	public void loginWithReadPermissions (string[] permissions)
	{
		Console.WriteLine ("[facebook] login asked for " + string.Join (", ", permissions));
		string refusal = testRefusal;
		Engine.nextFrame.Add (() => {
			sessionOpen = refusal == null;
			FacebookManager.LoginAnswered (refusal);
		});
	}

	public void reauthorizeWithPublishPermissions (string[] permissions)
	{
		Console.WriteLine ("[facebook] publishing asked for " + string.Join (", ", permissions));
		Engine.nextFrame.Add (() => FacebookManager.PublishingAnswered (sessionOpen ? null : "No open session."));
	}

	public void postMessageWithLink (string message, string link, string linkName, Action<string, object> completionHandler)
	{
		Console.WriteLine ("[facebook] posted: " + message + " " + link);
		completionHandler (null, message);
	}
}

public static class FacebookManager
{
	public static event Action sessionOpenedEvent;
	public static event Action<string> loginFailedEvent;
	public static event Action reauthorizationSucceededEvent;
	public static event Action<string> reauthorizationFailedEvent;

	internal static void LoginAnswered (string refusal)
	{
		if (refusal == null)
			sessionOpenedEvent?.Invoke ();
		else
			loginFailedEvent?.Invoke (refusal);
	}

	internal static void PublishingAnswered (string refusal)
	{
		if (refusal == null)
			reauthorizationSucceededEvent?.Invoke ();
		else
			reauthorizationFailedEvent?.Invoke (refusal);
	}
}
