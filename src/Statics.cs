/*
 * Holds game-wide static state and helpers shared by the menu and the game. This covers the active
 * store build, Facebook login flags set by plugin callbacks and polled by the menu, purchase and
 * unlock state kept in PlayerPrefs, saved audio levels, score submission and ad display. Unlocks
 * are stored as the presence of a PlayerPrefs key, so any stored value counts and nothing here
 * removes one. SetStore keeps currentAndroidStore and the three store flags in step.
 */
using System;
using UnityEngine;
using org.galderex.prison;

#region -- Enumerators --
public enum RoadType { Day, Night, Rain }
public enum PlayerType { Lame, Swat, Lambo }
public enum AndroidStore { Google, Amazon, Nook }
namespace org.galderex.prison {}
#endregion
public class Statics{
	#region -- Static Constants --

	private const String STR_FacebookError = "Facebook Error";
	private const String STR_FacebookLoginFailed = "Facebook Login failed. ";
	private const String STR_OK = "OK";
	private const String STR_FB = "FB";
	private const String STR_Ads = "ads";
	private const String STR_Gems = "gems";
	private const String STR_Lambo = "lambo";
	private const String STR_Swat = "swat";
	private const String STR_Night = "night";
	private const String STR_Rain = "rain";
	#endregion
	#region -- Static Variables --
	#endregion
	#region -- Instance Variables --
	/// <summary>
	/// Must be assigned before CreateBanner, ShowInterstitial or ShowMoreApps use it.
	/// </summary>
	public static RevMob revmob;
	#endregion
	#region -- Constructors --

	public Statics ()
	{
	}

	public static RoadType currentRoad = RoadType.Day;
	public static PlayerType currentPlayer = PlayerType.Lame;
	public static AndroidStore currentAndroidStore = AndroidStore.Amazon;
	
	public static string GoogleIAPLic = @"YOUR_GOOGLE_PLAY_LICENSE_KEY";

	public static bool isAmazon = true;
	public static bool isNook = false;
	public static bool isGoogle = true;
	public static bool gotStoreItems = false;
	
	public static bool hasAds = true;

	/// <summary>
	/// The menu's Buy methods rely on this index order, and the menu's ApplyPurchase switch matches
	/// each string.
	/// </summary>
	public static string[] productsCodes = new string[7] {"1000_gems","5000_gems","10000_gems","50000_gems","doublegems","removeads","unlockall"};

	public static bool resuming = false;

	#endregion
	#region -- Instance Methods --
	#endregion
	#region -- Static Methods --
	/// <summary>
	/// Seeded from the clock ticks; the cast to int keeps only the low 32 bits.
	/// </summary>
	public static UnityRandom rnd = new UnityRandom ((int)System.DateTime.Now.Ticks);
	
	public static bool moPubInterstOk = false;
	
	public static void GotMoPubInterstitial () {
		moPubInterstOk = true;
	}
	
	#region Facebook
	
	public static string[] FBReadPerms = new string[]{"user_about_me","user_birthday","user_location","read_friendlists"};
	public static string[] FBWritePerms = new string[]{"user_about_me","user_birthday","user_location","read_friendlists","publish_actions"};
	
	public static bool FBWasAuthorized = false;
	public static bool FBReadOK = false;
	public static bool FBWriteOK = false;
	/// <summary>
	/// Set true before a login or reauthorization request; each of the four callbacks below clears
	/// it, which ends the menu's polling loop.
	/// </summary>
	public static bool FBWaitForAnswer = false;
	public static string FBLastAnswer = string.Empty;

	public static string URL_RATE = "http://www.gamestudio.example/retroracing/rate";
	
	public static bool hasFB(){
		return PlayerPrefs.HasKey (STR_FB);
	}
	
	public static void FBLoginFailed(string obj){
		FBWaitForAnswer = false;
		FBLastAnswer = obj;
	}
	
	/// <summary>
	/// Marks read access as granted and stores the FB key, so hasFB reports a past login in later
	/// sessions.
	/// </summary>
	public static void FBsessionOpened(){
		FBWaitForAnswer = false;
		FBWasAuthorized = true;
		FBReadOK = true;
		PlayerPrefs.SetInt (STR_FB, 1);
		PlayerPrefs.Save (); 
	}
	
	public static void FBreauthorizationSucceeded(){
		FBWaitForAnswer = false;
		FBWriteOK = true;
	}

	public static void FBreauthorizationFailed(string obj){
		FBWaitForAnswer = false;
		FBWriteOK = false;
		FBLastAnswer = obj;
	}
	#endregion
	
	#region In-App Purchases
	
	
	/// <summary>
	/// The presence of the ads key means ads were removed; hasAds stays true until this method or
	/// SetNoAds runs.
	/// </summary>
	public static void GetAdsStatus(){
		if(PlayerPrefs.HasKey(STR_Ads)){
			hasAds = false;
		}else{
			hasAds = true;
		}
	}

	public static void SetNoAds(){
		PlayerPrefs.SetInt (STR_Ads, 1);
		PlayerPrefs.Save ();
		hasAds=false;
	}

	/// <summary>
	/// Returns 0 when no balance is stored.
	/// </summary>
	public static int GetGems(){
		return PlayerPrefs.GetInt (STR_Gems,0);
	}
	
	public static void SetGems(int gems){
		PlayerPrefs.SetInt (STR_Gems,gems);
		PlayerPrefs.Save ();
	}
	
	public static void nowHasLambo(){
		PlayerPrefs.SetInt (STR_Lambo,1);
		PlayerPrefs.Save ();
	}
	
	public static void nowHasSwat(){
		PlayerPrefs.SetInt (STR_Swat,1);
		PlayerPrefs.Save ();
	}
	
	public static void nowHasRain(){
		PlayerPrefs.SetInt (STR_Rain,1);
		PlayerPrefs.Save ();
	}
	
	public static void nowHasNight(){
		PlayerPrefs.SetInt (STR_Night,1);
		PlayerPrefs.Save ();
	}
	
	public static bool hasLambo(){
		return PlayerPrefs.HasKey (STR_Lambo);
	}
	
	public static bool hasSwat(){
		return PlayerPrefs.HasKey (STR_Swat);
	}
	
	public static bool hasRain(){
		return PlayerPrefs.HasKey (STR_Rain);
	}
	
	public static bool hasNight(){
		return PlayerPrefs.HasKey (STR_Night);
	}
	
	public static bool hasDoubleGems(){
		return PlayerPrefs.HasKey ("g2x");
	}
	
	public static void nowHasDoubleGems(){
		PlayerPrefs.SetInt ("g2x",1);
		PlayerPrefs.Save ();
	}

	#endregion
	
	//preferences: settings
	public static void GetMusicVolume(){
		// Falls back to 80 for music and 100 for effects when nothing is saved, then applies the
		// value to the audio category.
		float vol = PlayerPrefs.GetFloat ("mvol",80);
		AudioController.SetCategoryVolume ("Music", vol);
	}
	
	public static void GetFXVolume(){
		float fx = PlayerPrefs.GetFloat ("mfx",100);
		AudioController.SetCategoryVolume("SFX",fx);
	}
	
	public static void SetMusicVolume(float vol){
		PlayerPrefs.SetFloat ("mvol",vol);
		PlayerPrefs.Save ();
		AudioController.SetCategoryVolume ("Music", vol);
	}
	
	public static void SetFXVolume(float vol){
		PlayerPrefs.SetFloat ("mfx",vol);
		PlayerPrefs.Save ();
		AudioController.SetCategoryVolume ("SFX", vol);
	}
	
	public static void SubmitAchievement(string achievementId){
		
		if(isAmazon){
			GameCircle.updateAchievementProgress(achievementId, 100);
		}
	}
	
	public static void UpdateMyTime(long time) {
		if(isAmazon){
			GameCircle.submitScore("BestTime",time);
		}
	}
	
	public static void UpdateMyScore(long score) {
		if(isAmazon){
			GameCircle.submitScore("BestPoints",score);
		}
	}

	//ADS
	
	public static RevMobBanner rmBanner = null;
	
	/// <summary>
	/// Keeps the banner in rmBanner so DestroyBanner can hide it later.
	/// </summary>
	public static void CreateBanner(){
		rmBanner = revmob.CreateBanner();
		rmBanner.Show();
	}
	
	/// <summary>
	/// The null check makes repeat calls do nothing.
	/// </summary>
	public static void DestroyBanner(){
		if(rmBanner != null){
			rmBanner.Hide();
			rmBanner = null;
		}
	}

	private static GameObject ph=null;

	public static void ShowInterstitial(){
		
		// An even D1000 roll picks ChartBoost and an odd roll picks RevMob, roughly half each; a
		// roll of 42, for example, goes to ChartBoost.
		if(rnd.RollDice(1,URandom.DiceRoll.DiceType.D1000).result[0]%2==0){
			ChartBoostAndroid.showInterstitial(null);
		}else{
			revmob.ShowFullscreen();
		}
	}

	
	public static void EndMoreApps(string s){

	}
	public static void ShowMoreApps(){
		// Amazon builds always use ChartBoost, and because of the short-circuit no die is rolled
		// there.
		if(isAmazon || rnd.RollDice(1,URandom.DiceRoll.DiceType.D1000).result[0]%2==0){
			ChartBoostAndroid.showMoreApps();
		}else{
			revmob.OpenAdLink();
		}
	}






	/// <summary>
	/// Any other value updates currentAndroidStore but leaves the three flags as they were.
	/// </summary>
	public static void SetStore(AndroidStore store){
		currentAndroidStore = store;
		switch(store){
		case AndroidStore.Google:
			isAmazon=false;
			isNook=false;
			isGoogle=true;
			break;
		case AndroidStore.Amazon:
			isAmazon=true;
			isNook=false;
			isGoogle=false;
			break;
		case AndroidStore.Nook:
			isAmazon=false;
			isNook=true;
			isGoogle=false;
			break;
		default:
			break;
		}
	}
	
	#endregion

}
