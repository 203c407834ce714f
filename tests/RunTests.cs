/*
 * Each test drives a game run end to end: it issues named UI and game commands through Command,
 * with "wait N" steps that let time pass. It then checks scene objects, the saved gem total in
 * Statics and lines written to the log. The tests cover road and car choice, scoring, gem pickup,
 * crashes, pausing, muting, paid continues, the countdown after a crash and the screens shown
 * after a run.
 */
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
	/// <summary>
	/// Reads the score from the coins label, so int.Parse throws if the label holds anything but a
	/// plain integer.
	/// </summary>
	private static int Points ()
	{
		return int.Parse (Scenes.level.coinsDisplay.text);
	}

	[Fact]
	public void Play_LoadsTheGameWithTheChosenRoadAndCar ()
	{
		// The night road and the Lambo are unlocked before SetNight and SetLambo choose them.
		Statics.nowHasNight ();
		Statics.nowHasLambo ();
		Command ("SetNight", "SetLambo", "PlayNow");
		Assert.True (Printed ("[fade] black: shown") && Printed ("[dialog] LOADING: crunching bits..."));
		Assert.True (Printed ("[dialog] progress: hidden"));
		Assert.Equal ("nightRoadMat", Scenes.game.roadRenderer.material.name);
		Assert.True (Scenes.level.cars [(int)PlayerType.Lambo].activeSelf);
		Assert.False (Scenes.level.cars [(int)PlayerType.Lame].activeSelf);
		Assert.Equal (LevelManager.LevelStates.GAME, Scenes.level.levelstate);
		// Two interstitials are expected by this point, while AfterTheRun expects three once the
		// menu is reached.
		Assert.Equal (2, Interstitials ());
	}

	[Fact]
	public void Roads_SetLightRainMaterialAndRollSpeed ()
	{
		Command ("PlayNow");
		GameManager game = Scenes.game;
		// Each tuple holds the road, the sun intensity, whether rain plays, the material name, the
		// expected scroll per step, and whether the _Illum layer scrolls.
		var roads = new[] {
			(RoadType.Day, 1f, false, "dayRoadMat", 2f, false),
			(RoadType.Night, 0.2f, false, "nightRoadMat", 3f, true),
			(RoadType.Rain, 0.8f, true, "rainRoadMat", 4f, false)
		};
		foreach (var (road, light, rain, material, speed, illum) in roads) {
			Statics.currentRoad = road;
			game.gameObject.SendMessage ("SetRoad");
			// One step lets SetRoad apply before the starting offset is sampled. The next step's
			// change is then compared with speed to one decimal place, so Rain should move the
			// offset by about 4.
			Engine.Run (1);
			Material rolled = game.roadRenderer.material;
			float from = rolled.GetTextureOffset ("_MainTex").y;
			Engine.Run (1);
			Assert.Equal (light, game.sun.intensity);
			Assert.Equal (rain, game.rainSystem.isPlaying);
			Assert.Equal (material, rolled.name);
			Assert.Equal (speed, rolled.GetTextureOffset ("_MainTex").y - from, 1);
			// The bump map scrolls in step with the main texture, and _Illum needs a non-zero
			// offset only on the night road.
			Assert.Equal (rolled.GetTextureOffset ("_MainTex").y, rolled.GetTextureOffset ("_BumpMap").y);
			Assert.Equal (illum, rolled.GetTextureOffset ("_Illum").y != 0);
		}
	}

	[Fact]
	public void Run_ScoresTheDistanceAndGemsAndEndsOnACrash ()
	{
		Command ("PlayNow");
		int points = Points ();
		// Five waited steps should add 10 to 12 points, about two per step with some slack. The
		// one gem shows on the label and is also saved.
		Command ("wait 5", "gem");
		Assert.InRange (Points () - points, 10, 12);
		Assert.Equal ("1", Scenes.level.gemsDisplay.text);
		Assert.Equal (1, Statics.GetGems ());
		Command ("crash");
		// A crash puts the level in LOADING with the countdown screen up, rather than ending the
		// run at once.
		Assert.Equal (LevelManager.LevelStates.LOADING, Scenes.level.levelstate);
		Assert.True (Scenes.game.countDownScreen [0].shown);
	}

	[Fact]
	public void Run_DoubleGemsNoTriggerOutsidePlayAndANewRunStartsFromZero ()
	{
		// With double gems one pickup counts two. The gem after the crash is ignored, so the label
		// and the saved total both stay at 2.
		Statics.nowHasDoubleGems ();
		Command ("PlayNow", "gem");
		Assert.Equal ("2", Scenes.level.gemsDisplay.text);
		Command ("crash", "gem");
		Assert.Equal ("2", Scenes.level.gemsDisplay.text);
		Assert.Equal (2, Statics.GetGems ());
		// Waiting out the countdown and starting again resets the gem label to 0 and the score to
		// at most 1.
		Command ("wait 10", "PlayAgain", "PlayNow");
		Assert.Equal ("0", Scenes.level.gemsDisplay.text);
		Assert.InRange (Points (), 0, 1);
	}

	[Fact]
	public void Pause_HoldsTheRunAndVolumeTogglesMute ()
	{
		// Pausing sets timeScale to 0, so "wait 2" adds no points; PauseOff restores 1.
		Command ("PlayNow", "PauseNow");
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Scenes.game.pauseScreen [0].shown);
		int points = Points ();
		Command ("wait 2");
		Assert.Equal (points, Points ());
		Command ("PauseOff");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Scenes.game.pauseScreen [0].shown);
		// Each Volume toggles the global volume between 0 and 1 and swaps the mute sprite.
		Command ("Volume");
		Assert.Equal (0f, AudioController.GetGlobalVolume ());
		Assert.Equal ("MuteButtonOn", Scenes.game.volumeImage.spriteName);
		Command ("Volume");
		Assert.Equal (1f, AudioController.GetGlobalVolume ());
		Assert.Equal ("MuteButtonOff", Scenes.game.volumeImage.spriteName);
	}

	[Fact]
	public void Pause_OutsidePlayDoesNothing ()
	{
		// After the crash the run is no longer in play, so PauseNow leaves timeScale and the pause
		// screen unchanged.
		Command ("PlayNow", "crash", "PauseNow");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Scenes.game.pauseScreen [0].shown);
	}

	[Fact]
	public void Continue_For250GemsResumesWithTheRunKept ()
	{
		Command ("PlayNow", "wait 2", "gem");
		// The saved total and the run's gem label are separate: YES_C spends all 250, leaving 0,
		// while the label keeps its 1.
		Statics.SetGems (250);
		Command ("crash", "wait 2");
		// Two waited steps after the crash take the countdown from 9 to 7.
		Assert.Equal ("7", Scenes.game.countDownLabel.text);
		int points = Points ();
		Command ("YES_C");
		Assert.Equal (0, Statics.GetGems ());
		Assert.Equal (LevelManager.LevelStates.GAME, Scenes.level.levelstate);
		Assert.InRange (Points (), points, points + 1);
		Assert.Equal ("1", Scenes.level.gemsDisplay.text);
		// Ten more steps with no game over show that play really resumed.
		Command ("wait 10");
		Assert.False (Scenes.game.gameOverScreen [0].shown);
	}

	[Fact]
	public void Continue_With249GemsIsRefused ()
	{
		// One gem short of the 250 price, so an alert shows, nothing is spent and the countdown
		// stays up.
		Statics.SetGems (249);
		Command ("PlayNow", "crash", "YES_C");
		Assert.True (Printed ("[alert] Not enough Gems: You need more gems to continue! [OK]"));
		Assert.Equal (249, Statics.GetGems ());
		Assert.Equal (LevelManager.LevelStates.LOADING, Scenes.level.levelstate);
		Assert.True (Scenes.game.countDownScreen [0].shown);
	}

	[Fact]
	public void Countdown_HoldsWhilePausedOrInTheShopThenRunsOut ()
	{
		// BackToTimer from the shop opened in pre-play returns to pre-play, not to a countdown.
		Command ("PlayNow", "crash", "NO_C", "PlayAgain", "BuyFromPrePlay", "BackToTimer");
		Assert.True (Scenes.game.prePlayScreen [0].shown);
		Command ("PlayNow", "crash");
		Assert.Equal ("9", Scenes.game.countDownLabel.text);
		// With timeScale at 0, and then in the gem shop, waiting does not advance the countdown,
		// which still reads 9 back on the timer. Nine unpaused steps then end in game over.
		Time.timeScale = 0f;
		Command ("wait 3");
		Time.timeScale = 1f;
		Command ("BuyMoreGems", "wait 3", "BackToTimer");
		Assert.True (Scenes.game.countDownScreen [0].shown);
		Assert.Equal ("9", Scenes.game.countDownLabel.text);
		Command ("wait 9");
		Assert.True (Scenes.game.gameOverScreen [0].shown);
	}

	[Fact]
	public void AfterTheRun_ScreensLeadBackToPlayOrToTheMenu ()
	{
		GameManager game;
		Command ("PlayNow", "crash", "NO_C");
		game = Scenes.game;
		Assert.True (game.gameOverScreen [0].shown);
		Command ("PlayAgain");
		Assert.True (game.prePlayScreen [0].shown && !game.gameOverScreen [0].shown);
		Command ("BuyFromPrePlay");
		Assert.True (game.shopNowScreen [0].shown);
		// BackFromPrePlay returns to the game over screen.
		Command ("BackToTimer", "BackFromPrePlay");
		Assert.True (game.gameOverScreen [0].shown && !game.prePlayScreen [0].shown);
		Command ("PlayAgain", "PlayNow");
		Assert.Equal (LevelManager.LevelStates.GAME, Scenes.level.levelstate);
		Command ("BackToMenu");
		Assert.NotNull (Scenes.menu);
		// Three interstitials in all by the return to the menu.
		Assert.Equal (3, Interstitials ());
	}
}
