/*
 * Drives the ad, placement, Tapjoy and play-services wrappers directly, with the console
 * redirected so their logged callbacks can be checked. Ads are requested and shown first, then
 * checked again after ads are removed. Scores and achievements are sent before and after sign-in,
 * and read back through the social API.
 */
using System;
using System.IO;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class ServicesTests : GameTest
{
	[Fact]
	public void J35_ads_upsight_tapjoy_and_play_services_through_the_game_managers()
	{
		StringWriter log = new StringWriter();
		TextWriter stdout = Console.Out;
		// The console writer is swapped for a buffer so Tapjoy and play-services log lines can be
		// searched; the finally block puts it back.
		Console.SetOut(log);
		try
		{
			GameObject upsight = new GameObject("UpsightManager");
			upsight.tag = "UpsightManager";
			upsight.AddComponent<UpsightAdmanager>();
			new GameObject("TapJoy").AddComponent<CustomTapJoyScript>();
			// Cleared so the assertion that follows proves ShowPHContent set it.
			Upsight.LastPlacement = null;

			// The banner loads in the frame after its request; the game's callback shows it.
			AdManager.RequestAdmobBanner();
			// The handler is attached before the next frame, when the banner loads and the handler
			// shows it.
			AdManager.bannerView.AdLoaded += new AdManager().HandleAdLoaded;
			Assert.False(AdManager.bannerView.IsShowing);
			EngineHost.Frame();
			Assert.True(AdManager.bannerView.IsShowing);
			AdManager.HideAdmobBanner();
			Assert.False(AdManager.bannerView.IsShowing);

			AdManager.RequestAdMobInterstitial();
			InterstitialAd interstitial = AdManager.interstitial;
			Assert.True(interstitial.IsLoaded());
			AdManager.ShowAdmobInterstitial();
			Assert.Equal(1, interstitial.TimesShown);

			AdManager.ShowPHContent(AdManager.PH_STOREOPEN);
			Assert.Equal("store_open", Upsight.LastPlacement);
			Assert.Contains("C#: HandleTapjoyConnectSuccess", log.ToString());

			// Once ads are removed nothing is requested or shown.
			PreferenceManager.AdsRemoved = true;
			AdManager.ShowAdmobBanner();
			AdManager.ShowAdmobInterstitial();
			AdManager.RequestAdMobInterstitial();
			AdManager.ShowPHContent(AdManager.PH_MAINMENU);
			Assert.False(AdManager.bannerView.IsShowing);
			// No new interstitial is requested, and the existing one is not shown again.
			Assert.Same(interstitial, AdManager.interstitial);
			Assert.Equal(1, interstitial.TimesShown);
			Assert.Equal("store_open", Upsight.LastPlacement);

			// Scores and unlocks are not even tried before sign-in; after it they reach the platform.
			PlayGamesPlatform.Activate();
			PlayServicesManager.SubmitScore(7, PlayServicesManager.LEADERBOARD_ID_LEVEL);
			PlayServicesManager.UnlockAchievement(PlayServicesManager.ACHIEVEMENT_FIRST_KILL);
			Assert.DoesNotContain("OnSubmitScore", log.ToString());
			Assert.DoesNotContain("OnUnlockAC", log.ToString());
			Assert.Empty(Scores());
			Assert.Empty(Achievements());

			// Sign-in completes and calls back with success before the next lines run.
			Social.localUser.Authenticate(success => Assert.True(success));
			PlayServicesManager.SubmitScore(7, PlayServicesManager.LEADERBOARD_ID_LEVEL);
			PlayServicesManager.UnlockAchievement(PlayServicesManager.ACHIEVEMENT_FIRST_KILL);
			Assert.Equal(7, Scores()[0].value);
			Assert.Equal(PlayServicesManager.ACHIEVEMENT_FIRST_KILL, Achievements()[0].id);
		}
		finally
		{
			Console.SetOut(stdout);
		}
	}

	static IScore[] Scores()
	{
		IScore[] scores = null;
		// The result is set by the callback, so it is non-null only when LoadScores calls back
		// before returning.
		Social.LoadScores(PlayServicesManager.LEADERBOARD_ID_LEVEL, loaded => scores = loaded);
		return scores;
	}

	static IAchievement[] Achievements()
	{
		IAchievement[] achievements = null;
		// Filled by the callback; null if LoadAchievements does not call back before returning.
		Social.LoadAchievements(loaded => achievements = loaded);
		return achievements;
	}
}
