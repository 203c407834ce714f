/*
 * Base for the xunit tests, which share static state, Console.Out and the preferences file, so
 * they run one at a time. The constructor sends all printing into one buffer, wipes saved
 * progress, unsets the test switches, then launches. Helpers feed input lines and search the
 * printed log.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts as a fresh install: no saved progress, unpaid stores, a new launch.</summary>
public abstract class GameTest
{
	private readonly StringWriter screen = new StringWriter ();

	protected GameTest ()
	{
		Console.SetOut (screen);
		// Launch runs Engine.Boot, which forgets the cached preferences and reads the file again,
		// so this wipe has to come first to leave the file empty.
		PlayerPrefs.DeleteAll ();
		GoogleIAB.testPays = AmazonIAP.testPays = false;
		Facebook.testRefusal = null;
		Statics.resuming = Statics.FBWasAuthorized = Statics.FBReadOK = Statics.FBWriteOK = Statics.FBWaitForAnswer = false;
		Scenes.Launch ();
	}

	protected static void Command (params string[] lines)
	{
		foreach (string line in lines)
			Program.Command (line);
	}

	protected int Count (string line)
	{
		// Matches whole printed lines, whereas Printed matches any part of the log.
		return screen.ToString ().Split (Environment.NewLine).Count (printed => printed == line);
	}

	protected bool Printed (string text)
	{
		return screen.ToString ().Contains (text);
	}

	protected int Interstitials ()
	{
		return Count ("[ad] ChartBoost interstitial") + Count ("[ad] RevMob fullscreen");
	}
}
