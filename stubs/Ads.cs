// Stand-in for the ad services RevMob and ChartBoost, and for Flurry analytics: what they are
// asked to show or record is printed.
using System;
using System.Collections.Generic;

public class RevMob
{
	public static RevMob Start (Dictionary<string, string> appIds, string objectName)
	{
		Console.WriteLine ("[ad] RevMob started with " + appIds ["Android"]);
		return new RevMob ();
	}

	public void ShowFullscreen () { Console.WriteLine ("[ad] RevMob fullscreen"); }
	public void OpenAdLink () { Console.WriteLine ("[ad] RevMob ad link"); }
	public RevMobBanner CreateBanner () { return new RevMobBanner (); }
}

public class RevMobBanner
{
	public void Show () { Console.WriteLine ("[ad] RevMob banner shown"); }
	public void Hide () { Console.WriteLine ("[ad] RevMob banner hidden"); }
}

public static class ChartBoostAndroid
{
	public static void init (string appId, string appSignature) { Console.WriteLine ("[ad] ChartBoost started with " + appId); }
	public static void cacheMoreApps () { Console.WriteLine ("[ad] ChartBoost more apps cached"); }
	public static void cacheInterstitial (string location) { Console.WriteLine ("[ad] ChartBoost interstitial cached"); }
	public static void showInterstitial (string location) { Console.WriteLine ("[ad] ChartBoost interstitial"); }
	public static void showMoreApps () { Console.WriteLine ("[ad] ChartBoost more apps"); }
}

public static class FlurryAndroid
{
	public static void endTimedEvent (string eventName) { Console.WriteLine ("[analytics] " + eventName + " ended"); }
}
