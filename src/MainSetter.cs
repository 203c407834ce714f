/*
 * Sets up app-wide services once at launch: a 30 frame rate cap, keeping this object across scene
 * loads, the Google store choice, ad status, the ad libraries with per-store ids, and billing or
 * game services for the selected store. It then keeps the screen awake, loads the saved volumes
 * and shows an interstitial if ads are on.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainSetter : MonoBehaviour
{

		private static readonly Dictionary<string, string> revMobAppIds = new Dictionary<string, string>
		{
			{"Android", "REVMOB_ANDROID_APP_ID"},
			{"IOS", "REVMOB_IOS_APP_ID"},
			{"Amazon", "REVMOB_AMAZON_APP_ID"}
		};

		private void Start ()
		{
				Application.targetFrameRate = 30;
				// DontDestroyOnLoad keeps this object, so the ad and billing setup done here lives
				// on across scene changes.
				DontDestroyOnLoad (this);
				Statics.SetStore (AndroidStore.Google);
				Statics.GetAdsStatus ();
				Statics.revmob = RevMob.Start (revMobAppIds, gameObject.name);
				string chartboostAppId = string.Empty;
				string chartboostAppSignature = string.Empty;
				if (Statics.isAmazon) {
						chartboostAppId = "CHARTBOOST_AMAZON_APP_ID";
						chartboostAppSignature = "CHARTBOOST_AMAZON_APP_SIGNATURE";
						GameCircle.init (false, true, true, true);
				} else {
						chartboostAppId = "CHARTBOOST_GOOGLE_APP_ID";
						chartboostAppSignature = "CHARTBOOST_GOOGLE_APP_SIGNATURE";
						GoogleIAB.init (Statics.GoogleIAPLic);
				}

				ChartBoostAndroid.init (chartboostAppId, chartboostAppSignature);

				// cache the more apps page
				ChartBoostAndroid.cacheMoreApps ();
				ChartBoostAndroid.cacheInterstitial (null);
				// Keeps the screen from dimming during play.
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
				Statics.GetMusicVolume ();
				Statics.GetFXVolume ();
				if (Statics.hasAds) {
						Statics.ShowInterstitial ();
				}
		}
}
