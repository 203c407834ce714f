/*
 * Checks the game's hooks to outside services through the log lines they print: Facebook login,
 * publishing and brag posts, mail and rating, GameCircle sync, purchases and scores on the Amazon
 * store, and the choice between ad networks. Test switches such as Facebook.testRefusal and the
 * IAP testPays flags are set to force a failed login or a paid purchase.
 */
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
	[Fact]
	public void Facebook_ConnectAsksBothPermissionsThenPosts ()
	{
		// Two connects ask for read and then publish permissions, and each ends with a post
		// success alert.
		Command ("ConnectFB", "ConnectFB");
		Assert.True (Printed ("[facebook] login asked for " + string.Join (", ", Statics.FBReadPerms)));
		Assert.True (Printed ("[facebook] publishing asked for " + string.Join (", ", Statics.FBWritePerms)));
		Assert.Equal (2, Count ("[alert] Facebook: Post successful! [OK]"));
		Assert.True (Statics.hasFB ());
	}

	[Fact]
	public void Facebook_BragPostsTheRunAndAFailedLoginEndsInAnError ()
	{
		Command ("PlayNow", "gem", "crash");
		// A refusal text makes the login fail. The text is appended to the error alert and nothing
		// is posted.
		Facebook.testRefusal = "No network.";
		Command ("FBBrag");
		Assert.True (Printed ("[alert] Facebook Error: Brag request failed. Check your connection. No network."));
		Assert.False (Printed ("[facebook] posted"));
		Facebook.testRefusal = null;
		Command ("FBBrag");
		// The brag carries the points label and the run's gem count, here 1 from the single gem.
		Assert.True (Printed ("[facebook] posted: Am I good or what? Just made " + Scenes.level.coinsDisplay.text + " points and 1 gems"));
		Command ("FBBrag");
		// Both successful brags raise the posted alert, giving a count of 2.
		Assert.Equal (2, Count ("[alert] Facebook: Brag request posted! [OK]"));
	}

	[Fact]
	public void Share_MailRateAndMoreApps ()
	{
		Command ("EmailMe", "RateMeNow", "More");
		Assert.True (Printed ("[mail] Check out this cool game!: "));
		Assert.True (Printed ("[review] Rate Me Now: Thank you for rating this app!"));
		// More opens the more-apps page of exactly one of the two networks.
		Assert.Equal (1, Count ("[ad] ChartBoost more apps") + Count ("[ad] RevMob ad link"));
		// MoreInGame pauses the run before opening a second one.
		Command ("PlayNow", "MoreInGame");
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Scenes.game.pauseScreen [0].shown);
		Assert.Equal (2, Count ("[ad] ChartBoost more apps") + Count ("[ad] RevMob ad link"));
	}

	[Fact]
	public void Amazon_SyncsBuysAndReportsThroughGameCircle ()
	{
		// Launching twice on the Amazon store syncs with the server only once, and each sync line
		// appears once.
		Scenes.Launch (AndroidStore.Amazon);
		Scenes.Launch (AndroidStore.Amazon);
		Assert.Equal (1, Count ("[gamecircle] whisper sync, USE_SERVER"));
		Assert.Equal (1, Count ("[gamecircle] whisper sync"));
		// With testPays set, Buy1000 credits 1000 gems.
		AmazonIAP.testPays = true;
		Command ("Buy1000", "ShowGC");
		Assert.Equal (1000, Statics.GetGems ());
		Assert.True (Printed ("[gamecircle] leaderboards shown"));
		Statics.SubmitAchievement ("firstRun");
		Assert.True (Printed ("[gamecircle] achievement firstRun: 100%"));
		// The crash submits the points label and the run time, 3 after "wait 3".
		Command ("PlayNow", "wait 3", "crash");
		Assert.True (Printed ("[gamecircle] BestPoints: " + Scenes.level.coinsDisplay.text));
		Assert.True (Printed ("[gamecircle] BestTime: 3"));
	}

	[Fact]
	public void Ads_DiceChooseTheNetworkAndTheBannerComesAndGoes ()
	{
		// A seeded UnityRandom makes the dice repeatable. Over 20 rounds each network wins at
		// least once, and Interstitials counts 21, one more than the calls made here.
		Statics.rnd = new UnityRandom (1);
		for (int i = 0; i < 20; i++) {
			Statics.ShowInterstitial ();
			Statics.ShowMoreApps ();
		}
		Assert.InRange (Count ("[ad] ChartBoost interstitial"), 1, 20);
		Assert.Equal (21, Interstitials ());
		Assert.InRange (Count ("[ad] RevMob ad link"), 1, 19);
		Assert.Equal (20, Count ("[ad] ChartBoost more apps") + Count ("[ad] RevMob ad link"));
		// Destroying clears rmBanner, and creating it again shows the banner a second time.
		Statics.DestroyBanner ();
		Assert.Null (Statics.rmBanner);
		Statics.CreateBanner ();
		Assert.NotNull (Statics.rmBanner);
		Assert.Equal (2, Count ("[ad] RevMob banner shown"));
	}

	[Fact]
	public void Ads_NoneOnceRemoveAdsIsBought ()
	{
		// Buying NoAds hides the banner and stops later interstitials, so leaving a run adds none
		// and the banner is not shown again.
		GoogleIAB.testPays = true;
		Command ("BuyNoAds");
		Assert.Null (Statics.rmBanner);
		Assert.True (Printed ("[ad] RevMob banner hidden"));
		Command ("PlayNow", "BackToMenu");
		Assert.Equal (1, Interstitials ());
		Assert.Equal (1, Count ("[ad] RevMob banner shown"));
	}
}
