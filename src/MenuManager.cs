/*
 * Drives the main menu: it slides six groups of panels in and out, keeps the gem counter and the
 * car and road pickers in step with unlocks stored through Statics, and routes store, Facebook and
 * alert callbacks. Start loads audio levels into the sliders, shows the home panels and, after a
 * short delay, resets the pre-play choices. Purchases start in the Buy methods, come back through
 * the store events subscribed in OnEnable and end in ApplyPurchase. Gem unlocks start in the Set
 * methods as a confirm alert and end in the alert button handler. Both paths call
 * SetPrePlayChoices, so the ticks, locks and prices show the new state.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MenuManager : MonoBehaviour
{
	
	public UISlider FXSlider;
	public UISlider musicSlider;
	public UILabel totalGems;
	/// <summary>
	/// Price badges for the paid items, each toggled with its tick sprite, which reads TickMark
	/// when selected, Lock when locked and BLANK when owned but not selected.
	/// </summary>
	public GameObject priceNight,priceRain,priceSwat,priceLambo;
	public UISprite lameTick,swatTick,lamboTick,dayTick,nightTick,rainTick;
	/// <summary>
	/// Each screen is a set of TweenPosition tweens, played forward to show it and in reverse to
	/// hide it; the Show methods drive all six sets together.
	/// </summary>
	public TweenPosition[] mainMenuTweener;
	public TweenPosition[] settingsTweener;
	public TweenPosition[] shopTweener;
	public TweenPosition[] instructionsTweener;
	public TweenPosition[] prePlayTweener;
	public TweenPosition[] creditsTweener;
	
	public NGUIFading fading;
	
	void Start(){
		// The balance comes from player prefs and reads as 0 when none is stored.
		totalGems.text=Statics.GetGems().ToString();
		AudioController.PlayMusic("menu");
		// The sliders take their start values from the audio categories; ShowHome below then
		// writes these same values back to prefs.
		FXSlider.sliderValue = AudioController.GetCategoryVolume("SFX");
		musicSlider.sliderValue = AudioController.GetCategoryVolume("Music");
		// Closes any progress dialog still open, such as the one PlayNow shows before it loads the
		// game scene.
		EtceteraAndroid.hideProgressDialog();

		EtceteraAndroid.askForReview(3,1,48,"We Need Your Help!","Please take a moment to rate this app. It will help us continue to make great games for you. If you love this app please rate it now! :)",Statics.isAmazon);
		
		if(Statics.isAmazon){
			// The ws key marks that a first sync has run. The first sync asks for the server copy
			// to win, and later syncs pass no strategy.
			if(!PlayerPrefs.HasKey("ws")){
				GameCircle.whisperSyncSynchronize(GameCircleConflictStrategy.USE_SERVER);
				PlayerPrefs.SetInt("ws",1);
			}else{
				GameCircle.whisperSyncSynchronize();
			}
		}

		ShowHome();
		// Pre-play choices are reset 0.3 seconds after Start rather than inside it.
		StartCoroutine(_InitChoices());

		if(Statics.FBWasAuthorized && !Statics.FBReadOK){
		}

		if(Statics.hasAds){
			Statics.CreateBanner();
		}
	}
	
	/// <summary>
	/// Coroutine wrapper that delays SetPrePlayChoices by 0.3 seconds of scaled game time.
	/// </summary>
	private IEnumerator _InitChoices(){
		yield return new WaitForSeconds(.3f);
		SetPrePlayChoices();	
	}

	private void ConnectFB() {
		StartCoroutine(_ConnectFB());
	}

	/// <summary>
	/// Asks for read permission, then publish permission, then posts. Each login step sets
	/// FBWaitForAnswer and polls once per frame until a Statics Facebook handler, subscribed in
	/// OnEnable, clears it. If read permission fails, an alert shows and no post is made. If it
	/// succeeds, the coroutine starts a fresh copy of itself, which skips the read step because
	/// FBReadOK is now true, and ends this one.
	/// </summary>
	private IEnumerator _ConnectFB() {
		if(!Statics.FBReadOK){
			Statics.FBWaitForAnswer = true;
			Facebook.instance.loginWithReadPermissions(Statics.FBReadPerms);
			while (Statics.FBWaitForAnswer) {
				yield return new WaitForEndOfFrame ();
			}
			if(!Statics.FBReadOK){
				EtceteraAndroid.showAlert ("Facebook Error", "Post request failed. Check your connection. " + Statics.FBLastAnswer, "OK");
				yield break;
			}else{
				StartCoroutine(_ConnectFB());
				yield break;
			}
		}
		// Publish permission is requested only when it is not yet held; the failure alert appends
		// the last error text that Statics recorded.
		if(!Statics.FBWriteOK){
			Statics.FBWaitForAnswer = true;
			Facebook.instance.reauthorizeWithPublishPermissions(Statics.FBWritePerms);
			while (Statics.FBWaitForAnswer) {
				yield return new WaitForEndOfFrame ();
			}
			if(!Statics.FBWriteOK){
				EtceteraAndroid.showAlert ("Facebook Error", "Post request failed. Cannot get publishing permission. Retry. " + Statics.FBLastAnswer, "OK");
				yield break;
			}
		}
		// PostAction is reached only as the completion callback of this post.
		Facebook.instance.postMessageWithLink("Hello again, I wanted to share with you this amazingly addictive game that I am playing right now. Check it out and let me know what do you think about it? I bet I can drive for longer than you can!!! I challenge you :)", 
		                                      "https://itunes.apple.com/us/app/police-car-chase-prison-escape/id613853985?ls=1&mt=8", 
		                                      "A Police Car Chase Prison Escape Free 3D Game", 
		                                      this.PostAction);
	}

	private void PostAction(string s, object o){
		EtceteraAndroid.showAlert ("Facebook", "Post successful!", "OK");
	}

	/// <summary>
	/// Resets the selection to the day road and the default car and ticks both. For each paid item
	/// it then shows either BLANK with the price hidden when unlocked, or Lock with the price shown
	/// when not. Because the selection is reset, a car or road picked earlier is dropped each time
	/// this runs, including after every purchase.
	/// </summary>
	private void SetPrePlayChoices(){
		Statics.currentRoad = RoadType.Day;
		Statics.currentPlayer = PlayerType.Lame;
		lameTick.spriteName="TickMark";
		dayTick.spriteName="TickMark";
		
		if(Statics.hasSwat()){
			swatTick.spriteName="BLANK";
			priceSwat.SetActive(false);
		}else{
			swatTick.spriteName="Lock";
			priceSwat.SetActive(true);
		}
		
		if(Statics.hasLambo()){
			lamboTick.spriteName="BLANK";
			priceLambo.SetActive(false);
		}else{
			lamboTick.spriteName="Lock";
			priceLambo.SetActive(true);
		}
		
		if(Statics.hasNight()){
			nightTick.spriteName="BLANK";
			priceNight.SetActive(false);
		}else{
			nightTick.spriteName="Lock";
			priceNight.SetActive(true);
		}
		
		if(Statics.hasRain()){
			rainTick.spriteName="BLANK";
			priceRain.SetActive(false);
		}else{
			rainTick.spriteName="Lock";
			priceRain.SetActive(true);
		}
	}

	#region -- Amazon GameCircle --
	public void onAlreadySynchronized(){
		
	}
	
	public void onConflictDeferral(){
		
	}
	
	public void onGameUploadSuccess(){
		
	}
	
	public void onSynchronizeFailure(string error){
		
	}
	
	public void onNewGameData(){
		
	}
	
	#endregion
	/// <summary>
	/// The subscriptions here must mirror OnDisable line for line. The Facebook events feed the
	/// static flags that _ConnectFB polls. Store events are wired only for the store in
	/// Statics.currentAndroidStore, and Nook gets none.
	/// </summary>
	private void OnEnable() {
		FacebookManager.sessionOpenedEvent += Statics.FBsessionOpened;
		FacebookManager.loginFailedEvent += Statics.FBLoginFailed;
		FacebookManager.reauthorizationSucceededEvent += Statics.FBreauthorizationSucceeded;
		FacebookManager.reauthorizationFailedEvent += Statics.FBreauthorizationFailed;

		EtceteraAndroidManager.alertButtonClickedEvent += EtceteraAndroidManager_alertButtonClickedEvent;
		
		if(Statics.currentAndroidStore == AndroidStore.Amazon){
			GameCircleManager.onAlreadySynchronizedEvent += onAlreadySynchronized;
			GameCircleManager.onConflictDeferralEvent += onConflictDeferral;
			GameCircleManager.onGameUploadSuccessEvent += onGameUploadSuccess;
			GameCircleManager.onNewGameDataEvent += onNewGameData;					
			
			AmazonIAPManager.itemDataRequestFinishedEvent += HandleAmazonIAPManageritemDataRequestFinishedEvent;
			AmazonIAPManager.itemDataRequestFailedEvent += HandleAmazonIAPManageritemDataRequestFailedEvent;
			AmazonIAPManager.purchaseSuccessfulEvent += HandleAmazonIAPManagerpurchaseSuccessfulEvent;
			AmazonIAPManager.purchaseFailedEvent += HandleAmazonIAPManagerpurchaseFailedEvent;

		}else if(Statics.currentAndroidStore == AndroidStore.Google){
			GoogleIABManager.billingNotSupportedEvent += HandleGoogleIABManagerbillingNotSupportedEvent;
			GoogleIABManager.purchaseSucceededEvent += HandleGoogleIABManagerpurchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent += HandleGoogleIABManagerpurchaseFailedEvent;

		}
	}

	void HandleGoogleIABManagerpurchaseFailedEvent (string obj)
	{
		EtceteraAndroid.showAlert ("Purchase Error", "Error purchusing item. " + obj, "OK");
	}

	/// <summary>
	/// Google reports the product id; ApplyPurchase matches it against the SKU strings listed in
	/// Statics.productsCodes.
	/// </summary>
	void HandleGoogleIABManagerpurchaseSucceededEvent (GooglePurchase obj)
	{
		ApplyPurchase(obj.productId);
	}

	void HandleGoogleIABManagerbillingNotSupportedEvent (string obj)
	{
		EtceteraAndroid.showAlert ("Purchase Error", "Purchusing Not Supported. " + obj, "OK");
	}
	
	void HandleAmazonIAPManagerpurchaseFailedEvent (string obj)
	{
		EtceteraAndroid.showAlert ("Purchase Error", "Error purchusing item. " + obj, "OK");
	}
	
	/// <summary>
	/// Amazon reports the sku, which is handled the same way as the Google product id.
	/// </summary>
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
	/// Credits one purchase by its SKU, then refreshes the gem label and the pickers. Gem packs add
	/// to the stored balance: for example, 2500 gems plus a 5000_gems purchase stores 7500. The
	/// other SKUs set persistent flags. An unknown SKU changes nothing but still refreshes the
	/// display.
	/// </summary>
	private void ApplyPurchase(string SKU) {
		int gems = Statics.GetGems ();
		switch (SKU) {
		case "1000_gems":
			{
				Statics.SetGems (gems + 1000);
				EtceteraAndroid.showAlert ("Success", "1,000 gems added to your stash!", "OK");
			}
			break;
		case "5000_gems":
			{
				Statics.SetGems (gems + 5000);
				EtceteraAndroid.showAlert ("Success", "5,000 gems added to your stash!", "OK");
			}
			break;
		case "10000_gems":
			{
				Statics.SetGems (gems + 10000);
				EtceteraAndroid.showAlert ("Success", "10,000 gems added to your stash!", "OK");
			}
			break;
		case "50000_gems":
			{
				Statics.SetGems (gems + 50000);
				EtceteraAndroid.showAlert ("Success", "50,000 gems added to your stash!", "OK");
			}
			break;
		case "doublegems":
			{
				Statics.nowHasDoubleGems ();
				EtceteraAndroid.showAlert ("Success", "From now on the gems collected in the game will have double value!", "OK");
			}
			break;
		case "removeads":
			{
				Statics.SetNoAds ();
				EtceteraAndroid.showAlert ("Success", "No more ads!", "OK");
				// Also removes a banner already on screen, because SetNoAds only clears the flag
				// that Start checks before creating a banner.
				Statics.DestroyBanner ();
			}
			break;
		case "unlockall":
			{
				Statics.nowHasSwat ();
				Statics.nowHasLambo ();
				Statics.nowHasNight ();
				Statics.nowHasRain ();
				EtceteraAndroid.showAlert ("Success", "All roads and cars unlocked!", "OK");
			}
			break;
		default:
			break;
		}

		totalGems.text=Statics.GetGems().ToString();
		SetPrePlayChoices();
	}

	/// <summary>
	/// Receives the title of the button tapped on any alert and acts only on the four unlock
	/// labels, which must match the button text passed to showAlert in SetNight, SetRain, SetSwat
	/// and SetLambo. Each label deducts that item's price, saves the unlock and refreshes the
	/// pickers: for example, 15000 gems minus 10000 for the night road stores 5000. The gem check
	/// happens earlier, when the Set method chose which alert to show.
	/// </summary>
	void EtceteraAndroidManager_alertButtonClickedEvent (string obj)
	{
		if(obj.Equals("Get Night Road")){
			int gems = Statics.GetGems() - 10000;	
			Statics.SetGems(gems);
			totalGems.text = gems.ToString();
			Statics.nowHasNight();
			SetPrePlayChoices();
		}else if(obj.Equals("Get Rainy Road")){
			int gems = Statics.GetGems() - 20000;	
			Statics.SetGems(gems);
			totalGems.text = gems.ToString();
			Statics.nowHasRain();
			SetPrePlayChoices();
		}else if(obj.Equals("Get Swat Van")){
			int gems = Statics.GetGems() - 10000;	
			Statics.SetGems(gems);
			totalGems.text = gems.ToString();
			Statics.nowHasSwat();
			SetPrePlayChoices();
		}else if(obj.Equals("Get Lambo")){
			int gems = Statics.GetGems() - 30000;	
			Statics.SetGems(gems);
			totalGems.text = gems.ToString();
			Statics.nowHasLambo();
			SetPrePlayChoices();
		}
	}
	
	private void Restore(){
		
	}
	
	private void RestoreTransactionsFinished(){
		
	}
	
	/// <summary>
	/// Removes exactly the handlers OnEnable added, so the static plugin events stop calling this
	/// menu once it is disabled.
	/// </summary>
	private void OnDisable() {
		FacebookManager.sessionOpenedEvent -= Statics.FBsessionOpened;
		FacebookManager.loginFailedEvent -= Statics.FBLoginFailed;
		FacebookManager.reauthorizationSucceededEvent -= Statics.FBreauthorizationSucceeded;
		FacebookManager.reauthorizationFailedEvent -= Statics.FBreauthorizationFailed;

		EtceteraAndroidManager.alertButtonClickedEvent -= EtceteraAndroidManager_alertButtonClickedEvent;
		
		if(Statics.currentAndroidStore == AndroidStore.Amazon){
			GameCircleManager.onAlreadySynchronizedEvent -= onAlreadySynchronized;
			GameCircleManager.onConflictDeferralEvent -= onConflictDeferral;
			GameCircleManager.onGameUploadSuccessEvent -= onGameUploadSuccess;
			GameCircleManager.onNewGameDataEvent -= onNewGameData;
			
			AmazonIAPManager.itemDataRequestFinishedEvent -= HandleAmazonIAPManageritemDataRequestFinishedEvent;
			AmazonIAPManager.itemDataRequestFailedEvent -= HandleAmazonIAPManageritemDataRequestFailedEvent;
			AmazonIAPManager.purchaseSuccessfulEvent -= HandleAmazonIAPManagerpurchaseSuccessfulEvent;
			AmazonIAPManager.purchaseFailedEvent -= HandleAmazonIAPManagerpurchaseFailedEvent;
			
		}else if(Statics.currentAndroidStore == AndroidStore.Google){
			GoogleIABManager.billingNotSupportedEvent -= HandleGoogleIABManagerbillingNotSupportedEvent;
			GoogleIABManager.purchaseSucceededEvent -= HandleGoogleIABManagerpurchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent -= HandleGoogleIABManagerpurchaseFailedEvent;
			
		}
	}
	
	private void restoreTransactionsFailed(string s) {
	}
	
	private void RateMeNow(){
		EtceteraAndroid.askForReviewNow("Rate Me Now","Thank you for rating this app!",Statics.isAmazon);
	}
	
	/// <summary>
	/// Applies the slider to the audio category at once; the value is saved to prefs only when
	/// ShowHome or PlayNow runs.
	/// </summary>
	private void OnFXSliderChange() {
		AudioController.SetCategoryVolume("SFX", FXSlider.sliderValue);
	}

	private void OnMusicSliderChange() {
		AudioController.SetCategoryVolume("Music", musicSlider.sliderValue);

	}
	
	/// <summary>
	/// Each Buy method starts a store purchase for one index of Statics.productsCodes, so the order
	/// of that array decides which product each button sells; index 0 is the 1000 gem pack. The
	/// result arrives later through the store events, not here.
	/// </summary>
	private void Buy1000(){
		if(Statics.isAmazon){
			AmazonIAP.initiatePurchaseRequest(Statics.productsCodes[0]);
		}else{
			GoogleIAB.purchaseProduct(Statics.productsCodes[0]);
		}
	}
	
	private void Buy5000(){
		if(Statics.isAmazon){
			AmazonIAP.initiatePurchaseRequest(Statics.productsCodes[1]);
		}else{
			GoogleIAB.purchaseProduct(Statics.productsCodes[1]);
		}
	}
	
	private void Buy10000(){
		if(Statics.isAmazon){
			AmazonIAP.initiatePurchaseRequest(Statics.productsCodes[2]);
		}else{
			GoogleIAB.purchaseProduct(Statics.productsCodes[2]);
		}
	}
	
	private void Buy50000(){
		if(Statics.isAmazon){
			AmazonIAP.initiatePurchaseRequest(Statics.productsCodes[3]);
		}else{
			GoogleIAB.purchaseProduct(Statics.productsCodes[3]);
		}
	}
	
	private void BuyX2(){
		if(Statics.isAmazon){
			AmazonIAP.initiatePurchaseRequest(Statics.productsCodes[4]);
		}else{
			GoogleIAB.purchaseProduct(Statics.productsCodes[4]);
		}
	}
	
	private void BuyNoAds(){
		if(Statics.isAmazon){
			AmazonIAP.initiatePurchaseRequest(Statics.productsCodes[5]);
		}else{
			GoogleIAB.purchaseProduct(Statics.productsCodes[5]);
		}
	}
	
	private void BuyAll(){
		if(Statics.isAmazon){
			AmazonIAP.initiatePurchaseRequest(Statics.productsCodes[6]);
		}else{
			GoogleIAB.purchaseProduct(Statics.productsCodes[6]);
		}
	}
	
	private void More(){
		Statics.ShowMoreApps();
	}
		
	/// <summary>
	/// Selects the default car, which needs no unlock. The other cars' ticks are overwritten with
	/// BLANK or Lock, which also clears any tick they had.
	/// </summary>
	private void SetLame(){
		Statics.currentPlayer = PlayerType.Lame;
		lameTick.spriteName="TickMark";
		if(Statics.hasSwat()){
			swatTick.spriteName="BLANK";
			priceSwat.SetActive(false);
		}else{
			swatTick.spriteName="Lock";
			priceSwat.SetActive(true);
		}
		
		if(Statics.hasLambo()){
			lamboTick.spriteName="BLANK";
			priceLambo.SetActive(false);
		}else{
			lamboTick.spriteName="Lock";
			priceLambo.SetActive(true);
		}
	}
	
	/// <summary>
	/// An owned Lambo is selected directly. Otherwise, with at least 30000 gems (the same amount
	/// the alert handler later deducts), a confirm alert offers the Get Lambo button; below that,
	/// only a notice shows.
	/// </summary>
	private void SetLambo(){
		if(Statics.hasLambo()){
			Statics.currentPlayer = PlayerType.Lambo;
			lamboTick.spriteName="TickMark";
			lameTick.spriteName="BLANK";
			if(Statics.hasSwat()){
				swatTick.spriteName="BLANK";
				priceSwat.SetActive(false);
			}else{
				swatTick.spriteName="Lock";
				priceSwat.SetActive(true);
			}
		}else{
			if(Statics.GetGems()>=30000){
				EtceteraAndroid.showAlert("Unlock Lambo",
				                          "You have to unlock this: proceed?",
				                          "Get Lambo",
				                          "Not Now");
			}else{
				EtceteraAndroid.showAlert("NOT ENOUGH GEMS",
				                          "You don't have enough Gems! You can buy some or you have to earn them playing more :)",
				                          "OK");
			}
		}
	}
	
	private void SetSwat(){
		if(Statics.hasSwat()){
			Statics.currentPlayer = PlayerType.Swat;
			swatTick.spriteName="TickMark";
			lameTick.spriteName="BLANK";
			if(Statics.hasLambo()){
				lamboTick.spriteName="BLANK";
				priceLambo.SetActive(false);
			}else{
				lamboTick.spriteName="Lock";
				priceLambo.SetActive(true);
			}
		}else{
			// The 10000 threshold matches the amount deducted for Get Swat Van.
			if(Statics.GetGems()>=10000){
				EtceteraAndroid.showAlert("Unlock Swat Van",
				                          "You have to unlock this: proceed?",
				                          "Get Swat Van",
				                          "Not Now");
			}else{
				EtceteraAndroid.showAlert("NOT ENOUGH GEMS",
				                          "You don't have enough Gems! You can buy some or you have to earn them playing more :)",
				                          "OK");
			}
		}
	}
	
	/// <summary>
	/// Road counterpart of SetLame: the day road needs no unlock, and the other road ticks are
	/// reset to BLANK or Lock.
	/// </summary>
	private void SetDay(){
		Statics.currentRoad = RoadType.Day;
		dayTick.spriteName="TickMark";
		if(Statics.hasNight()){
			nightTick.spriteName="BLANK";
			priceNight.SetActive(false);
		}else{
			nightTick.spriteName="Lock";
			priceNight.SetActive(true);
		}
		
		if(Statics.hasRain()){
			rainTick.spriteName="BLANK";
			priceRain.SetActive(false);
		}else{
			rainTick.spriteName="Lock";
			priceRain.SetActive(true);
		}
	}
	
	private void SetNight(){
		if(Statics.hasNight()){
			Statics.currentRoad = RoadType.Night;
			nightTick.spriteName="TickMark";
			dayTick.spriteName="BLANK";
			if(Statics.hasRain()){
				rainTick.spriteName="BLANK";
				priceRain.SetActive(false);
			}else{
				rainTick.spriteName="Lock";
				priceRain.SetActive(true);
			}
		}else{			
			if(Statics.GetGems()>=10000){
				EtceteraAndroid.showAlert("Unlock Night Road",
				                          "You have to unlock this: proceed?",
				                          "Get Night Road",
				                          "Not Now");
			}else{
				EtceteraAndroid.showAlert("NOT ENOUGH GEMS",
				                          "You don't have enough Gems! You can buy some or you have to earn them playing more :)",
				                          "OK");
			}
		}
	}
	
	private void SetRain(){
		if(Statics.hasRain()){
			Statics.currentRoad = RoadType.Rain;
			rainTick.spriteName="TickMark";
			dayTick.spriteName="BLANK";
			if(Statics.hasNight()){
				nightTick.spriteName="BLANK";
				priceNight.SetActive(false);
			}else{
				nightTick.spriteName="Lock";
				priceNight.SetActive(true);
			}
		}else{			
			// The 20000 threshold matches the deduction for Get Rainy Road, while the night road
			// needs 10000.
			if(Statics.GetGems()>=20000){
				EtceteraAndroid.showAlert("Unlock Rainy Road",
				                          "You have to unlock this: proceed?",
				                          "Get Rainy Road",
				                          "Not Now");
			}else{
				EtceteraAndroid.showAlert("NOT ENOUGH GEMS",
				                          "You don't have enough Gems! You can buy some or you have to earn them playing more :)",
				                          "OK");
			}
		}
	}
	
	private void GiftApp(){
		
	}
		
	/// <summary>
	/// Leaderboards open only on the Amazon build; elsewhere this does nothing.
	/// </summary>
	private void ShowGC(){
		if(Statics.isAmazon){
			GameCircle.showLeaderboardsOverlay();
		}
	}
	/// <summary>
	/// Besides showing the home panels, saves both slider values to prefs and the audio categories,
	/// so going home from the settings screen keeps the new levels.
	/// </summary>
	private void ShowHome(){
		Statics.SetMusicVolume(musicSlider.sliderValue);
		Statics.SetFXVolume(FXSlider.sliderValue);
		TweenHomeScreen(true);
		TweenSettings(false);
		TweenShopScreen(false);
		TweenInstructions(false);
		TweenPrePlay(false);
		TweenCreditsScreen(false);
	}
	/// <summary>
	/// Each Show method plays one screen forward and the other five in reverse, leaving one screen
	/// in view once the tweens end.
	/// </summary>
	private void ShowSettings(){
		TweenHomeScreen(false);
		TweenSettings(true);
		TweenShopScreen(false);
		TweenInstructions(false);
		TweenPrePlay(false);
		TweenCreditsScreen(false);
	}
	private void ShowShop(){
		TweenHomeScreen(false);
		TweenSettings(false);
		TweenShopScreen(true);
		TweenInstructions(false);
		TweenPrePlay(false);
		TweenCreditsScreen(false);
	}
	private void ShowInstructions(){
		TweenHomeScreen(false);
		TweenSettings(false);
		TweenShopScreen(false);
		TweenInstructions(true);
		TweenPrePlay(false);
		TweenCreditsScreen(false);
	}
	
	private void ShowPrePlay(){
		TweenHomeScreen(false);
		TweenSettings(false);
		TweenShopScreen(false);
		TweenInstructions(false);
		TweenPrePlay(true);
		TweenCreditsScreen(false);
	}
	
	private void ShowCredits(){
		TweenHomeScreen(false);
		TweenSettings(false);
		TweenShopScreen(false);
		TweenInstructions(false);
		TweenPrePlay(false);
		TweenCreditsScreen(true);
	}
	
	private void TweenCreditsScreen(bool forward){
		TweenMenuScreen(ref creditsTweener, forward);
	}
	
	private void TweenHomeScreen(bool forward){
		TweenMenuScreen(ref mainMenuTweener, forward);
	}
	private void TweenSettings(bool forward){
		TweenMenuScreen(ref settingsTweener, forward);
	}
	private void TweenShopScreen(bool forward){
		TweenMenuScreen(ref shopTweener, forward);
	}
	private void TweenInstructions(bool forward){
		TweenMenuScreen(ref instructionsTweener, forward);
	}
	private void TweenPrePlay(bool forward){
		TweenMenuScreen(ref prePlayTweener, forward);
	}
	
	/// <summary>
	/// Plays every tween of a screen in the given direction: true plays from its start toward its
	/// end position, false plays back.
	/// </summary>
	private void TweenMenuScreen(ref TweenPosition[] menu, bool forward){
		for(int i=0; i<menu.Length; i++){
			menu[i].Play(forward);
		}
	}
	
	void EmailMe() {
		EtceteraAndroid.showEmailComposer (string.Empty, "Check out this cool game!", "Hello again, I wanted to share with you this amazingly addictive game that I am playing right now. Check it out here for iPhone/iPad/iPod https://itunes.apple.com/us/app/police-car-chase-prison-escape/id613853985?ls=1&mt=8 or here for Android https://play.google.com/store/apps/details?id=com.policecarchase.prisonescapefree and let me know what do you think about it? I bet I can drive for longer than you can!!! I challenge you :))", false);
	}

	/// <summary>
	/// Saves the volumes and marks the run as a new game rather than a resume. It then starts
	/// loading GameScene through TransitionManager while fading out and showing a progress dialog.
	/// An interstitial is shown only while ads are enabled.
	/// </summary>
	private void PlayNow(){
		Statics.SetMusicVolume(musicSlider.sliderValue);
		Statics.SetFXVolume(FXSlider.sliderValue);
		Statics.resuming=false;
		TransitionManager.Instance.LoadScene("GameScene", true);
		fading.FadeOut();
		EtceteraAndroid.showProgressDialog("LOADING", "crunching bits...");
		if(Statics.hasAds){
			Statics.ShowInterstitial();
		}
	}
}
