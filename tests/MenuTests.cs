/*
 * Drives the menu and shop the way a player would, through Program.Command lines: handler names
 * sent to the scene's manager, "music" or "fx" slider lines, and alert button captions. Each test
 * then checks widgets, Statics values and printed lines. Every test begins from GameTest's fresh
 * launch on the Google store with purchases unpaid, unless it sets GoogleIAB.testPays itself.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void Launch_SetsTheServicesUpOnce ()
	{
		Assert.Equal (AndroidStore.Google, Statics.currentAndroidStore);
		Assert.True (Statics.isGoogle && !Statics.isAmazon && Statics.hasAds);
		Assert.NotNull (Statics.revmob);
		Assert.True (Printed ("[billing] Google billing started with key " + Statics.GoogleIAPLic));
		Assert.True (Printed ("[ad] ChartBoost more apps cached") && Printed ("[ad] ChartBoost interstitial cached"));
		// -1 is SleepTimeout.NeverSleep.
		Assert.Equal (-1, Screen.sleepTimeout);
		Command ("PlayNow", "BackToMenu");
		// A count of one shows that the two scene changes do not start RevMob again.
		Assert.Equal (1, Count ("[ad] RevMob started with REVMOB_ANDROID_APP_ID"));
		// Interstitials from both ad networks, added up over the launch and both scene changes.
		Assert.Equal (3, Interstitials ());
	}

	[Fact]
	public void Menu_StartsOnHomeAndEachHandlerShowsOneScreen ()
	{
		MenuManager menu = Scenes.menu;
		Assert.Equal ("0", menu.totalGems.text);
		Assert.True (Printed ("[music] menu"));
		// Nothing is saved yet, so the slider starts at full volume, though the stub slider begins
		// at 0.
		Assert.Equal (1f, menu.musicSlider.sliderValue);
		Assert.Equal ("TickMark", menu.lameTick.spriteName);
		Assert.Equal ("Lock", menu.rainTick.spriteName);
		Assert.NotNull (Statics.rmBanner);
		Assert.True (menu.mainMenuTweener [0].shown);
		// Each handler should show its own screen and hide the other five; ShowHome comes last and
		// brings the menu back to where it started.
		var screens = new Dictionary<string, TweenPosition[]> {
			{ "ShowSettings", menu.settingsTweener }, { "ShowShop", menu.shopTweener },
			{ "ShowInstructions", menu.instructionsTweener }, { "ShowPrePlay", menu.prePlayTweener },
			{ "ShowCredits", menu.creditsTweener }, { "ShowHome", menu.mainMenuTweener }
		};
		foreach (string handler in screens.Keys) {
			Command (handler);
			foreach (var screen in screens)
				Assert.Equal (screen.Key == handler, screen.Value [0].shown);
		}
	}

	[Fact]
	public void Settings_VolumesAreSavedAndAppliedAtTheNextLaunch ()
	{
		Command ("music 0.25");
		Assert.Equal (0.25f, AudioController.GetCategoryVolume ("Music"));
		Command ("ShowHome");
		// The saved value is only checked after leaving settings with ShowHome.
		Assert.Equal (0.25f, PlayerPrefs.GetFloat ("mvol", 0));
		// The fx volume is set and the scene changes without ShowHome, yet after the relaunch it
		// is expected back.
		Command ("fx 0.5", "PlayNow");
		// Boot resets the AudioController volumes and reloads preferences, so the volumes checked
		// next can only come from what was saved.
		Scenes.Launch ();
		Assert.Equal (0.25f, AudioController.GetCategoryVolume ("Music"));
		Assert.Equal (0.5f, AudioController.GetCategoryVolume ("SFX"));
		Assert.Equal (0.5f, Scenes.menu.FXSlider.sliderValue);
	}

	[Fact]
	public void Shop_PaidProductsAreCreditedInBothScenes ()
	{
		GoogleIAB.testPays = true;
		Command ("Buy1000", "Buy5000", "Buy10000", "Buy50000", "BuyX2", "BuyNoAds", "BuyAll");
		// 1000 + 5000 + 10000 + 50000 = 66000, so the assert expects BuyX2, BuyNoAds and BuyAll to
		// add no gems.
		Assert.Equal (66000, Statics.GetGems ());
		Assert.Equal ("66000", Scenes.menu.totalGems.text);
		Assert.True (Statics.hasDoubleGems () && Statics.hasSwat () && Statics.hasLambo () && Statics.hasNight () && Statics.hasRain ());
		Assert.False (Statics.hasAds);
		Assert.Equal ("BLANK", Scenes.menu.lamboTick.spriteName);
		// In the game scene a further 1000 should show as 67000 on that scene's own label.
		Command ("PlayNow", "Buy1000");
		Assert.Equal ("67000", Scenes.game.totalGems.text);
	}

	[Fact]
	public void Shop_UnpaidShowsAnErrorAndAPaidOneCreditsOnceAfterReloads ()
	{
		// testPays is still false, so the stub raises purchaseFailedEvent instead of crediting.
		Command ("Buy1000");
		Assert.True (Printed ("[alert] Purchase Error: "));
		Assert.Equal (0, Statics.GetGems ());
		// Two round trips between the scenes before paying; the single Success alert expected
		// below means handlers left over from earlier scenes must not answer again.
		Command ("PlayNow", "BackToMenu", "PlayNow", "BackToMenu");
		GoogleIAB.testPays = true;
		Command ("Buy1000");
		Assert.Equal (1000, Statics.GetGems ());
		Assert.Equal (1, Count ("[alert] Success: 1,000 gems added to your stash! [OK]"));
	}

	[Fact]
	public void Choice_ALockedRoadIsUnlockedForItsPriceThenTicked ()
	{
		MenuManager menu = Scenes.menu;
		Statics.SetGems (10000);
		// "Get Night Road" is a button caption, so it only takes effect if SetNight's alert offers
		// it; 10000 gems are expected to be spent down to exactly 0.
		Command ("SetNight", "Get Night Road");
		Assert.Equal (0, Statics.GetGems ());
		Assert.True (Statics.hasNight ());
		Assert.False (menu.priceNight.activeSelf);
		// The road is now owned, so this second SetNight selects it.
		Command ("SetNight");
		Assert.Equal (RoadType.Night, Statics.currentRoad);
		Assert.Equal ("TickMark", menu.nightTick.spriteName);
		Assert.Equal ("BLANK", menu.dayTick.spriteName);
	}

	[Fact]
	public void Choice_AnUnlockNeedsTheWholePrice ()
	{
		Command ("PlayNow");
		// One gem short of the 30000 that the later successful unlock spends, so tapping "Get
		// Lambo" must leave the gems and the lock as they were.
		Statics.SetGems (29999);
		Command ("SetLambo");
		Assert.True (Printed ("[alert] NOT ENOUGH GEMS: "));
		Command ("Get Lambo");
		Assert.Equal (29999, Statics.GetGems ());
		Assert.False (Statics.hasLambo ());
		Statics.SetGems (30000);
		Command ("SetLambo", "Get Lambo");
		Assert.Equal (0, Statics.GetGems ());
		Assert.True (Statics.hasLambo ());
		Assert.Equal ("BLANK", Scenes.game.lamboTick.spriteName);
	}

	[Fact]
	public void Saved_ProgressSurvivesARestart ()
	{
		Statics.SetGems (1234);
		Statics.nowHasSwat ();
		Statics.nowHasRain ();
		Statics.nowHasDoubleGems ();
		Statics.SetNoAds ();
		Statics.FBsessionOpened ();
		// The relaunch reads preferences from the file again, so the asserts show which of these
		// setters left their values saved; the store flags that follow are checked for each store
		// in turn.
		Scenes.Launch ();
		Assert.Equal ("1234", Scenes.menu.totalGems.text);
		Assert.True (Statics.hasSwat () && Statics.hasRain () && Statics.hasDoubleGems () && Statics.hasFB ());
		Assert.False (Statics.hasLambo () || Statics.hasNight () || Statics.hasAds);
		Assert.Equal ("BLANK", Scenes.menu.swatTick.spriteName);
		Assert.Equal ("Lock", Scenes.menu.nightTick.spriteName);
		Statics.SetStore (AndroidStore.Nook);
		Assert.True (Statics.isNook && !Statics.isAmazon && !Statics.isGoogle);
		Statics.SetStore (AndroidStore.Amazon);
		Assert.True (Statics.isAmazon && !Statics.isNook && !Statics.isGoogle);
		Statics.SetStore (AndroidStore.Google);
	}
}
