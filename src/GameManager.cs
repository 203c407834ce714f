/*
 * Drives the in-game menus and the shop around a play session. Update watches LevelManager for the
 * GAMEOVER state, switches it to LOADING so the change is handled once, and starts a ten second
 * continue countdown. YES_C spends gems to resume, while NO_C or an expired countdown leads to the
 * game-over screen, then PlayAgain to the pre-play screen and PlayNow into a new level. The fields
 * doCountDown, timerSuspended and fromPreplay carry that flow across the shop screen. Purchases
 * start in the Buy methods and land in ApplyPurchase through store events; gem unlocks go through
 * an alert whose button label is matched in the alert handler.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
		public UILabel totalGems;
		public  NGUIFading fading;
		public UISprite volumeImage;
		public  TweenPosition[] pauseScreen;
		public  TweenPosition[] gameOverScreen;
		public TweenPosition[] countDownScreen;
		public TweenPosition[] shopNowScreen;
		public TweenPosition[] prePlayScreen;
		public GameObject priceNight;
		public GameObject priceRain;
		public GameObject priceSwat;
		public GameObject priceLambo;
		public UISprite lameTick;
		public UISprite swatTick;
		public UISprite lamboTick;
		public UISprite dayTick;
		public UISprite nightTick;
		public UISprite rainTick;
		public UILabel countDownLabel;
		public Light sun;
		public ParticleSystem rainSystem;
		public Road road;
		public Renderer roadRenderer;
		public Material dayRoadMat;
		public Material rainRoadMat;
		public Material nightRoadMat;
	
		/// <summary>
		/// Seconds left on the continue countdown; Update resets it to 10 each time it catches a
		/// GAMEOVER state.
		/// </summary>
		private float countDown = 10f;
		/// <summary>
		/// True while the countdown runs; Update only decrements countDown when this is set and
		/// timerSuspended is not.
		/// </summary>
		private bool doCountDown = false;
		/// <summary>
		/// Set while the shop is open from the countdown, so Update stops decrementing without
		/// clearing doCountDown.
		/// </summary>
		private bool timerSuspended = false;
		/// <summary>
		/// Tells BackToTimer which screen to return to from the shop: pre-play when true, countdown
		/// otherwise.
		/// </summary>
		private bool fromPreplay = false;

		private void BackToTimer ()
		{
				// called when the timer is troppped, only at this point the timer can keep running
				timerSuspended = false;  // else you would get the timer to run from now !
				if (!fromPreplay) {
						ShowCountDown ();
				} else {
						ShowPrePlay ();
				}
		}

		/// <summary>
		/// Each Show method plays every screen group's tweens, passing true for a single group and
		/// false for the other four.
		/// </summary>
		private void ShowShop ()
		{
				TweenMenuScreen (ref pauseScreen, false);
				TweenMenuScreen (ref gameOverScreen, false);
				TweenMenuScreen (ref countDownScreen, false);
				TweenMenuScreen (ref shopNowScreen, true);
				TweenMenuScreen (ref prePlayScreen, false);

		}

		private void ShowPrePlay ()
		{
				TweenMenuScreen (ref pauseScreen, false);
				TweenMenuScreen (ref gameOverScreen, false);
				TweenMenuScreen (ref countDownScreen, false);
				TweenMenuScreen (ref shopNowScreen, false);
				TweenMenuScreen (ref prePlayScreen, true);

		}

		private void ShowPause ()
		{
				TweenMenuScreen (ref pauseScreen, true);
				TweenMenuScreen (ref gameOverScreen, false);
				TweenMenuScreen (ref countDownScreen, false);
				TweenMenuScreen (ref shopNowScreen, false);
				TweenMenuScreen (ref prePlayScreen, false);
		}

		private void ShowGameOver ()
		{
				// Called from NO_C, BackFromPrePlay and from Update when the countdown runs out;
				// the sound starts before the screens move.
				AudioController.Play ("gameOver");
				TweenMenuScreen (ref pauseScreen, false);
				TweenMenuScreen (ref gameOverScreen, true);
				TweenMenuScreen (ref countDownScreen, false);
				TweenMenuScreen (ref shopNowScreen, false);
				TweenMenuScreen (ref prePlayScreen, false);
		}

		private void ShowCountDown ()
		{
				TweenMenuScreen (ref pauseScreen, false);
				TweenMenuScreen (ref gameOverScreen, false);
				TweenMenuScreen (ref countDownScreen, true);
				TweenMenuScreen (ref shopNowScreen, false);
				TweenMenuScreen (ref prePlayScreen, false);
		}

		private void BuyFromPrePlay ()
		{
				// special case when buying from preplay we stop the timer, and we do not start a new game, but set the boolean
				// to return to the preplay screen
				fromPreplay = true; 
				ShowShop ();
		}

		private void BuyMoreGems ()
		{
				// called when user presses Buy More while the timer is running - he looses if he returns from the shop
				timerSuspended = true;
				fromPreplay = false;
				ShowShop ();
		}

		private void SetPrePlayChoices ()
		{
				StartCoroutine (_SetPrePlayChoices ());
		}

		/// <summary>
		/// Applies the pre-play selection after a 0.25 second delay, resetting the choice to the
		/// day road and the Lame player and refreshing the gem total, the tick marks and which
		/// price tags show. Because of the delay, code that runs right after SetPrePlayChoices
		/// still sees the previous currentRoad and currentPlayer.
		/// </summary>
		private IEnumerator _SetPrePlayChoices ()
		{
				yield return new WaitForSeconds (0.25f);
				totalGems.text = Statics.GetGems ().ToString ();
				Statics.currentRoad = RoadType.Day;
				Statics.currentPlayer = PlayerType.Lame;
				lameTick.spriteName = "TickMark";
				dayTick.spriteName = "TickMark";
				// Each owned item shows a blank tick with its price hidden; each locked one shows
				// a lock with its price visible.
				if (Statics.hasSwat ()) {
						swatTick.spriteName = "BLANK";
						priceSwat.SetActive (false);
				} else {
						swatTick.spriteName = "Lock";
						priceSwat.SetActive (true);
				}

				if (Statics.hasLambo ()) {
						lamboTick.spriteName = "BLANK";
						priceLambo.SetActive (false);
				} else {
						lamboTick.spriteName = "Lock";
						priceLambo.SetActive (true);
				}

				if (Statics.hasNight ()) {
						nightTick.spriteName = "BLANK";
						priceNight.SetActive (false);
				} else {
						nightTick.spriteName = "Lock";
						priceNight.SetActive (true);
				}

				if (Statics.hasRain ()) {
						rainTick.spriteName = "BLANK";
						priceRain.SetActive (false);
				} else {
						rainTick.spriteName = "Lock";
						priceRain.SetActive (true);
				}
		}

		private void Awake ()
		{
				// Hides any progress dialog still on screen, such as the one BackToMenu opens
				// before a scene load.
				EtceteraAndroid.hideProgressDialog ();
		
		}

		/// <summary>
		/// Applies Statics.currentRoad to the scene: light intensity, rain particles, road
		/// material, and the Road flags and scroll speed. Day uses intensity 1 and speedRoll 2,
		/// Night 0.2 and 3, Rain 0.8 and 4. A road value outside these three cases changes nothing.
		/// </summary>
		private void SetRoad ()
		{
				switch (Statics.currentRoad) {
		case RoadType.Day:
						sun.intensity = 1;
						rainSystem.Stop ();
						// The material is only replaced when the texture names differ, so choosing
						// the same road twice does not create another Material copy.
						if (roadRenderer.material.mainTexture.name != dayRoadMat.mainTexture.name) {
								roadRenderer.material = new Material (dayRoadMat);
						}
						road.hasIllum = false;
						road.hasNormal = true;
						road.speedRoll = 2.0F;
						break;
		case RoadType.Night:
						sun.intensity = 0.2f;
						road.hasIllum = true;
						road.hasNormal = true;
						rainSystem.Stop ();
						if (roadRenderer.material.mainTexture.name != nightRoadMat.mainTexture.name) {
								roadRenderer.material = new Material (nightRoadMat);
						}
						road.speedRoll = 3.0f;
						break;
		case RoadType.Rain:
						sun.intensity = 0.8f;
						road.hasIllum = false;
						road.hasNormal = true;
						rainSystem.Play ();
						if (roadRenderer.material.mainTexture.name != rainRoadMat.mainTexture.name) {
								roadRenderer.material = new Material (rainRoadMat);
						}
						road.speedRoll = 4.0f;
						break;

				}
		}

		private void Start ()
		{
				// SetPrePlayChoices waits 0.25 seconds before resetting currentRoad to Day, so
				// SetRoad below applies whatever road Statics held when the scene started.
				SetPrePlayChoices ();
				SetRoad ();
		
				AudioController.PlayMusic ("game");
				if (Statics.hasFB ()) {
						// if app has permission to access Facebook let's take his name when starting game
						Statics.FBWaitForAnswer = true;
						Facebook.instance.loginWithReadPermissions (Statics.FBReadPerms);
				}		
		}

		private static Dictionary<string,int> dStats;

		/// <summary>
		/// Always subscribes the Facebook and alert handlers, then either the GameCircle and Amazon
		/// purchase handlers or, on the Google store, the Google billing handlers. OnDisable
		/// removes the same set under the same conditions, so a handler added here needs a matching
		/// removal there.
		/// </summary>
		private void OnEnable ()
		{
				// Listen to all events
				FacebookManager.sessionOpenedEvent += Statics.FBsessionOpened;
				FacebookManager.loginFailedEvent += Statics.FBLoginFailed;
				FacebookManager.reauthorizationSucceededEvent += Statics.FBreauthorizationSucceeded;
				FacebookManager.reauthorizationFailedEvent += Statics.FBreauthorizationFailed;
				EtceteraAndroidManager.alertButtonClickedEvent += EtceteraAndroidManager_alertButtonClickedEvent;
				if (Statics.isAmazon) {
						GameCircleManager.onAlreadySynchronizedEvent += onAlreadySynchronized;
						GameCircleManager.onConflictDeferralEvent += onConflictDeferral;
						GameCircleManager.onGameUploadSuccessEvent += onGameUploadSuccess;
						GameCircleManager.onNewGameDataEvent += onNewGameData;
						AmazonIAPManager.itemDataRequestFinishedEvent += HandleAmazonIAPManageritemDataRequestFinishedEvent;
						AmazonIAPManager.itemDataRequestFailedEvent += HandleAmazonIAPManageritemDataRequestFailedEvent;
						AmazonIAPManager.purchaseSuccessfulEvent += HandleAmazonIAPManagerpurchaseSuccessfulEvent;
						AmazonIAPManager.purchaseFailedEvent += HandleAmazonIAPManagerpurchaseFailedEvent;
				} else {
						if (Statics.currentAndroidStore == AndroidStore.Google) {
								GoogleIABManager.billingNotSupportedEvent += HandleGoogleIABManagerbillingNotSupportedEvent;
								GoogleIABManager.purchaseSucceededEvent += HandleGoogleIABManagerpurchaseSucceededEvent;
								GoogleIABManager.purchaseFailedEvent += HandleGoogleIABManagerpurchaseFailedEvent;
						}
				}
		}
	
		private void OnDisable ()
		{
				// Remove all event handlers
				FacebookManager.sessionOpenedEvent -= Statics.FBsessionOpened;
				FacebookManager.loginFailedEvent -= Statics.FBLoginFailed;
				FacebookManager.reauthorizationSucceededEvent -= Statics.FBreauthorizationSucceeded;
				FacebookManager.reauthorizationFailedEvent -= Statics.FBreauthorizationFailed;
				EtceteraAndroidManager.alertButtonClickedEvent -= EtceteraAndroidManager_alertButtonClickedEvent;
				// These conditions are evaluated again at disable time; they must give the same
				// result as in OnEnable for the removals to match the additions.
				if (Statics.isAmazon) {
						GameCircleManager.onAlreadySynchronizedEvent -= onAlreadySynchronized;
						GameCircleManager.onConflictDeferralEvent -= onConflictDeferral;
						GameCircleManager.onGameUploadSuccessEvent -= onGameUploadSuccess;
						GameCircleManager.onNewGameDataEvent -= onNewGameData;
						AmazonIAPManager.itemDataRequestFinishedEvent -= HandleAmazonIAPManageritemDataRequestFinishedEvent;
						AmazonIAPManager.itemDataRequestFailedEvent -= HandleAmazonIAPManageritemDataRequestFailedEvent;
						AmazonIAPManager.purchaseSuccessfulEvent -= HandleAmazonIAPManagerpurchaseSuccessfulEvent;
						AmazonIAPManager.purchaseFailedEvent -= HandleAmazonIAPManagerpurchaseFailedEvent;
				} else {
						if (Statics.currentAndroidStore == AndroidStore.Google) {
								GoogleIABManager.billingNotSupportedEvent -= HandleGoogleIABManagerbillingNotSupportedEvent;
								GoogleIABManager.purchaseSucceededEvent -= HandleGoogleIABManagerpurchaseSucceededEvent;
								GoogleIABManager.purchaseFailedEvent -= HandleGoogleIABManagerpurchaseFailedEvent;
						}
				}
		}

		private void Restore ()
		{
		}

		void onNewGameData ()
		{
		}

		void onGameUploadSuccess ()
		{
		}

		void onConflictDeferral ()
		{
		}

		void onAlreadySynchronized ()
		{
		}

		void HandleGoogleIABManagerpurchaseFailedEvent (string obj)
		{
				// obj is the store's error text, appended to the message as given.
				EtceteraAndroid.showAlert ("Purchase Error", "Error purchusing item. " + obj, "OK");
		}

		void HandleGoogleIABManagerpurchaseSucceededEvent (GooglePurchase obj)
		{
				// Google reports the product by productId and Amazon by sku; both feed the same
				// ApplyPurchase switch.
				ApplyPurchase (obj.productId);
		}

		void HandleGoogleIABManagerbillingNotSupportedEvent (string obj)
		{
				EtceteraAndroid.showAlert ("Purchase Error", "Purchusing Not Supported. " + obj, "OK");
		}

		void HandleAmazonIAPManagerpurchaseFailedEvent (string obj)
		{
				EtceteraAndroid.showAlert ("Purchase Error", "Error purchusing item. " + obj, "OK");
		}

		void HandleAmazonIAPManagerpurchaseSuccessfulEvent (AmazonReceipt obj)
		{
				ApplyPurchase (obj.sku);
		}

		void HandleAmazonIAPManageritemDataRequestFailedEvent ()
		{
		}

		void HandleAmazonIAPManageritemDataRequestFinishedEvent (List<string> arg1, List<AmazonItem> arg2)
		{
		}

		/// <summary>
		/// Credits a completed store purchase by its SKU string. Gem packs add to the stored total,
		/// for example 200 gems plus "5000_gems" gives 5200; the other SKUs set permanent flags. An
		/// SKU matching no case changes nothing and shows no alert, but the pre-play choices are
		/// still refreshed.
		/// </summary>
		void ApplyPurchase (string SKU)
		{
				int gems = Statics.GetGems ();
				switch (SKU) {
		case "1000_gems":
						Statics.SetGems (gems + 1000);
						EtceteraAndroid.showAlert ("Success", "1,000 gems added to your stash!", "OK");
						break;
		case "5000_gems":
						Statics.SetGems (gems + 5000);
						EtceteraAndroid.showAlert ("Success", "5,000 gems added to your stash!", "OK");
						break;
		case "10000_gems":
						Statics.SetGems (gems + 10000);
						EtceteraAndroid.showAlert ("Success", "10,000 gems added to your stash!", "OK");
						break;
		case "50000_gems":
						Statics.SetGems (gems + 50000);
						EtceteraAndroid.showAlert ("Success", "50,000 gems added to your stash!", "OK");
						break;
		case "doublegems":
						Statics.nowHasDoubleGems ();
						EtceteraAndroid.showAlert ("Success", "From now on the gems collected in the game will have double value!", "OK");
						break;
		case "removeads":
						Statics.SetNoAds ();
						EtceteraAndroid.showAlert ("Success", "No more ads!", "OK");
						// Besides setting the flag, this removes the banner already on screen.
						Statics.DestroyBanner ();
						break;
				case "unlockall":
						Statics.nowHasSwat ();
						Statics.nowHasLambo ();
						Statics.nowHasNight ();
						Statics.nowHasRain ();
						EtceteraAndroid.showAlert ("Success", "All roads and cars unlocked!", "OK");
						break;
				}
				// Refreshes the gem label and lock icons to reflect the purchase; this also resets
				// the selection to the day road and the Lame player.
				SetPrePlayChoices ();
		}

		/// <summary>
		/// Buy1000 through BuyAll each start a purchase for one entry of Statics.productsCodes,
		/// indices 0 to 6 in declaration order. The result arrives later through the store events
		/// subscribed in OnEnable, not as a return value.
		/// </summary>
		private void Buy1000 ()
		{
				if (Statics.isAmazon) {
						AmazonIAP.initiatePurchaseRequest (Statics.productsCodes [0]);
				} else {
						GoogleIAB.purchaseProduct (Statics.productsCodes [0]);
				}

		}

		private void Buy5000 ()
		{
				if (Statics.isAmazon) {
						AmazonIAP.initiatePurchaseRequest (Statics.productsCodes [1]);
				} else {
						GoogleIAB.purchaseProduct (Statics.productsCodes [1]);
				}
		}

		private void Buy10000 ()
		{
				if (Statics.isAmazon) {
						AmazonIAP.initiatePurchaseRequest (Statics.productsCodes [2]);
				} else {
						GoogleIAB.purchaseProduct (Statics.productsCodes [2]);
				}
		}

		private void Buy50000 ()
		{

				if (Statics.isAmazon) {
						AmazonIAP.initiatePurchaseRequest (Statics.productsCodes [3]);
				} else {
						GoogleIAB.purchaseProduct (Statics.productsCodes [3]);
				}
		}

		private void BuyX2 ()
		{

				if (Statics.isAmazon) {
						AmazonIAP.initiatePurchaseRequest (Statics.productsCodes [4]);
				} else {
						GoogleIAB.purchaseProduct (Statics.productsCodes [4]);
				}
		}

		private void BuyNoAds ()
		{

				if (Statics.isAmazon) {
						AmazonIAP.initiatePurchaseRequest (Statics.productsCodes [5]);
				} else {
						GoogleIAB.purchaseProduct (Statics.productsCodes [5]);
				}
		}

		private void BuyAll ()
		{

				if (Statics.isAmazon) {
						AmazonIAP.initiatePurchaseRequest (Statics.productsCodes [6]);
				} else {
						GoogleIAB.purchaseProduct (Statics.productsCodes [6]);
				}
		}

		private void FBBrag ()
		{
				StartCoroutine (_FBBrag ());
		}

		/// <summary>
		/// Runs over several frames: waits for read permission, then for write permission, then
		/// posts. FBWaitForAnswer is expected to be cleared by the Facebook callbacks in Statics;
		/// the loops have no exit of their own.
		/// </summary>
		private IEnumerator _FBBrag ()
		{
				if (!Statics.FBReadOK) {
						// Can't post because we don't have access to read user's data yet, ask for permission
						Statics.FBWaitForAnswer = true;
						Facebook.instance.loginWithReadPermissions (Statics.FBReadPerms);
						while (Statics.FBWaitForAnswer) {
								yield return new WaitForEndOfFrame ();
						}  
						if (!Statics.FBReadOK) {
								EtceteraAndroid.showAlert ("Facebook Error", "Brag request failed. Check your connection. " + Statics.FBLastAnswer, "OK");
								yield break;
						} else {
								// Once read access is granted, the coroutine starts a fresh copy
								// of itself and ends, so the write check runs from the top with
								// the updated flags.
								StartCoroutine (_FBBrag ());
								yield break;
						}
				}	
				if (!Statics.FBWriteOK) {
						Statics.FBWaitForAnswer = true;
						Facebook.instance.reauthorizeWithPublishPermissions (Statics.FBWritePerms);
						while (Statics.FBWaitForAnswer) {
								yield return new WaitForEndOfFrame ();
						}  
						if (!Statics.FBWriteOK) {
								EtceteraAndroid.showAlert ("Facebook Error", "Brag request failed. Cannot get publishing permission. Retry. " + Statics.FBLastAnswer, "OK");
								yield break;
						}
				}
				// The post quotes the current text of LevelManager's coins and gems displays, so
				// it reports whatever those labels show at posting time.
				Facebook.instance.postMessageWithLink ("Am I good or what? Just made " + LevelManager.Instance.coinsDisplay.text + " points and " + LevelManager.Instance.gemsDisplay.text + " gems playing this :)",
				"https://itunes.apple.com/us/app/police-car-chase-prison-escape/id613853985?ls=1&mt=8",
				"A Police Car Chase Prison Escape Free 3D Game", BragPostAction);
		}

		private void BragPostAction (String s, object o)
		{
				EtceteraAndroid.showAlert ("Facebook", "Brag request posted!", "OK");
		}

		private void More ()
		{
				Statics.ShowMoreApps ();
		}

		private void MoreInGame ()
		{
				// Only acts during play; the game is paused before the more-apps page opens.
				if (LevelManager.Instance.levelstate != LevelManager.LevelStates.GAME)
						return;
				PauseNow ();
				Statics.ShowMoreApps ();
		}

		
		private void PauseNow ()
		{
				if (LevelManager.Instance.levelstate != LevelManager.LevelStates.GAME)
						return;
				ShowPause ();
				// A time scale of zero also makes Update return early, so the countdown and the
				// game-over check stop while paused.
				Time.timeScale = 0f;
		}

		private void PauseOff ()
		{
				// Unlike PauseNow, this does not check the level state, and it only hides the
				// pause screen.
				Time.timeScale = 1f;
				TweenMenuScreen (ref pauseScreen, false);
		}

		private void Volume ()
		{
				// Only an exact volume of 1 counts as on; any other value, such as 0.5, is treated
				// as muted and set back to 1.
				if (AudioController.GetGlobalVolume () == 1f) {
						// toggle off volume
						AudioController.SetGlobalVolume (0f);
						volumeImage.spriteName = "MuteButtonOn";
				} else {
						AudioController.SetGlobalVolume (1f);
						volumeImage.spriteName = "MuteButtonOff";
				}
		}

		private void YES_C ()
		{
				// user wants to continue game
				int gems = Statics.GetGems ();
				// Continuing costs 250 gems: with 300 the balance drops to 50 and the level
				// restarts with Statics.resuming set; with 249 nothing is spent and an alert is
				// shown.
				if (gems >= 250) {
						gems -= 250;
						Statics.SetGems (gems);
						SetPrePlayChoices ();
						Statics.resuming = true;
						// Stopping the countdown here keeps Update from sending the player to game
						// over while the level restarts.
						doCountDown = false;
						TweenMenuScreen (ref countDownScreen, false);
						LevelManager.Instance.Start ();
				} else {
						EtceteraAndroid.showAlert ("Not enough Gems", "You need more gems to continue!", "OK");
				}
		}
		
		private void NO_C ()
		{
				doCountDown = false;
				ShowGameOver ();
		}

		private void SetLame ()
		{
				// Lame needs no unlock, so it is selected at once; the other two car rows are
				// reset to blank or lock by ownership.
				Statics.currentPlayer = PlayerType.Lame;
				lameTick.spriteName = "TickMark";
				if (Statics.hasSwat ()) {
						swatTick.spriteName = "BLANK";
						priceSwat.SetActive (false);
				} else {
						swatTick.spriteName = "Lock";
						priceSwat.SetActive (true);
				}

				if (Statics.hasLambo ()) {
						lamboTick.spriteName = "BLANK";
						priceLambo.SetActive (false);
				} else {
						lamboTick.spriteName = "Lock";
						priceLambo.SetActive (true);
				}
		}
		
		private void SetLambo ()
		{
				// An owned car is selected directly. An unowned one only opens a confirmation
				// alert when the gems cover its price (30000 for Lambo, 10000 for Swat); the gems
				// are taken later in the alert handler when the matching button is pressed.
				if (Statics.hasLambo ()) {
						Statics.currentPlayer = PlayerType.Lambo;
						lamboTick.spriteName = "TickMark";
						lameTick.spriteName = "BLANK";
						if (Statics.hasSwat ()) {
								swatTick.spriteName = "BLANK";
								priceSwat.SetActive (false);
						} else {
								swatTick.spriteName = "Lock";
								priceSwat.SetActive (true);
						}
				} else {
						// charge gems and check
						int gems = Statics.GetGems ();
						if (gems >= 30000) {
								EtceteraAndroid.showAlert ("Unlock Lambo", "You have to unlock this: proceed?", "Get Lambo", "Not Now");
						} else {
								EtceteraAndroid.showAlert ("NOT ENOUGH GEMS", "You don't have enough Gems! You can buy some or you have to earn them playing more :)", "OK");
						}
				}
		}

		private void SetSwat ()
		{
				if (Statics.hasSwat ()) {
						Statics.currentPlayer = PlayerType.Swat;
						swatTick.spriteName = "TickMark";
						lameTick.spriteName = "BLANK";
						if (Statics.hasLambo ()) {
								lamboTick.spriteName = "BLANK";
								priceLambo.SetActive (false);
						} else {
								lamboTick.spriteName = "Lock";
								priceLambo.SetActive (true);
						}
				} else {
						// charge gems and check
						int gems = Statics.GetGems ();
						if (gems >= 10000) {
								EtceteraAndroid.showAlert ("Unlock Swat Van", "You have to unlock this: proceed?", "Get Swat Van", "Not Now");
						} else {
								EtceteraAndroid.showAlert ("NOT ENOUGH GEMS", "You don't have enough Gems! You can buy some or you have to earn them playing more :)", "OK");
						}
				}
		}

		private void SetDay ()
		{
				// Roads follow the same pattern as cars: day is always available, while night
				// costs 10000 and rain 20000 gems on confirmation.
				Statics.currentRoad = RoadType.Day;
				dayTick.spriteName = "TickMark";
				if (Statics.hasNight ()) {
						nightTick.spriteName = "BLANK";
						priceNight.SetActive (false);
				} else {
						nightTick.spriteName = "Lock";
						priceNight.SetActive (true);
				}

				if (Statics.hasRain ()) {
						rainTick.spriteName = "BLANK";
						priceRain.SetActive (false);
				} else {
						rainTick.spriteName = "Lock";
						priceRain.SetActive (true);
				}
		}

		private void SetNight ()
		{
				if (Statics.hasNight ()) {
						Statics.currentRoad = RoadType.Night;
						nightTick.spriteName = "TickMark";
						dayTick.spriteName = "BLANK";
						if (Statics.hasRain ()) {
								rainTick.spriteName = "BLANK";
								priceRain.SetActive (false);
						} else {
								rainTick.spriteName = "Lock";
								priceRain.SetActive (true);
						}
				} else {
						// charge gems and check
						int gems = Statics.GetGems ();
						if (gems >= 10000) {
								EtceteraAndroid.showAlert ("Unlock Night Road", "You have to unlock this: proceed?", "Get Night Road", "Not Now");
						} else {
								EtceteraAndroid.showAlert ("NOT ENOUGH GEMS", "You don't have enough Gems! You can buy some or you have to earn them playing more :)", "OK");
						}
				}
		}

		private void SetRain ()
		{
				if (Statics.hasRain ()) {
						Statics.currentRoad = RoadType.Rain;
						rainTick.spriteName = "TickMark";
						dayTick.spriteName = "BLANK";
						if (Statics.hasNight ()) {
								nightTick.spriteName = "BLANK";
								priceNight.SetActive (false);
						} else {
								nightTick.spriteName = "Lock";
								priceNight.SetActive (true);
						}
				} else {
						// charge gems and check
						int gems = Statics.GetGems ();
						if (gems >= 20000) {
								EtceteraAndroid.showAlert ("Unlock Rainy Road", "You have to unlock this: proceed?", "Get Rainy Road", "Not Now");
						} else {
								EtceteraAndroid.showAlert ("NOT ENOUGH GEMS", "You don't have enough Gems! You can buy some or you have to earn them playing more :)", "OK");
						}
				}

		}

		/// <summary>
		/// Matches the pressed button's label against the confirmation labels shown by SetSwat,
		/// SetLambo, SetNight and SetRain, deducts that item's price and grants it. For example,
		/// 25000 gems and "Get Rainy Road" leaves 5000. Labels such as "OK" or "Not Now" match no
		/// case and do nothing. The gem label is set right away, since SetPrePlayChoices only
		/// refreshes it after its delay.
		/// </summary>
		private void EtceteraAndroidManager_alertButtonClickedEvent (string obj)
		{
				if (obj.Equals ("Get Night Road")) {
						int gems = Statics.GetGems () - 10000;
						Statics.SetGems (gems);
						totalGems.text = gems.ToString ();
						Statics.nowHasNight ();
						SetPrePlayChoices ();
				} else {
						if (obj.Equals ("Get Rainy Road")) {
								int gems = Statics.GetGems () - 20000;
								Statics.SetGems (gems);
								totalGems.text = gems.ToString ();
								Statics.nowHasRain ();
								SetPrePlayChoices ();
						} else {
								if (obj.Equals ("Get Swat Van")) {
										int gems = Statics.GetGems () - 10000;
										Statics.SetGems (gems);
										totalGems.text = gems.ToString ();
										Statics.nowHasSwat ();
										SetPrePlayChoices ();
								} else {
										if (obj.Equals ("Get Lambo")) {
												int gems = Statics.GetGems () - 30000;
												Statics.SetGems (gems);
												totalGems.text = gems.ToString ();
												Statics.nowHasLambo ();
												SetPrePlayChoices ();
										}
								}
						}
				}

		}
		
		private void PlayAgain ()
		{
				// Clears resuming so the next level starts fresh rather than as a continue.
				Statics.resuming = false;
				totalGems.text = Statics.GetGems ().ToString ();
				SetPrePlayChoices ();
				ShowPrePlay ();
		}
		
		private void PlayNow ()
		{
				// SetRoad runs here because the pre-play choices only change Statics.currentRoad;
				// the scene itself is updated when play starts.
				SetRoad ();
				TweenMenuScreen (ref prePlayScreen, false);
				LevelManager.Instance.Start ();
		}
		
		private void BackFromPrePlay ()
		{
				ShowGameOver ();

		}

		private void BackToMenu ()
		{
				// Restores normal time first, because Time.timeScale is global and leaving from
				// the pause screen would otherwise carry a zero time scale into the loaded scene.
				Time.timeScale = 1f;
				fading.FadeOut ();
				TransitionManager.Instance.LoadScene ("MenuScene", true);
				EtceteraAndroid.showProgressDialog ("LOADING", "crunching bits...");
				if (Statics.hasAds) {
						Statics.ShowInterstitial ();
				}

		}

		private void TweenMenuScreen (ref TweenPosition[] menu, bool forward)
		{
				// Plays every tween in the group, forward when true and in reverse when false, so
				// a screen made of several widgets moves together.
				for (int i = 0; i<menu.Length; i++)
						menu [i].Play (forward);
		}

		void Update ()
		{
				// The null check guards the LevelManager.Instance accesses below.
				if (Time.timeScale == 0 || LevelManager.Instance == null)
						return;
				if (doCountDown && !timerSuspended) {
						// Starting from 10, the label shows the whole seconds left by truncation;
						// for example, 3.7 shows 3 and 0.4 shows 0. Game over only appears once
						// countDown falls below zero.
						countDown -= Time.deltaTime;
						if (countDown < 0f) {
								doCountDown = false;
								ShowGameOver ();
						} else {
								countDownLabel.text = ((int)countDown).ToString ();
						}
				} else {
						if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER) {
								// Switching the state to LOADING right away makes this branch run
								// once per game over instead of every frame.
								LevelManager.Instance.levelstate = LevelManager.LevelStates.LOADING;
								countDown = 10f;
								FlurryAndroid.endTimedEvent ("Playing");

                                doCountDown = true;
								countDownLabel.text = "10";
								ShowCountDown ();
						}
				}
		}
}
