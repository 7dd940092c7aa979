using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CloudOnce;
using DarkTonic.MasterAudio;
using GameAnalyticsSDK;
using GoogleMobileAds.Api;
using TALDEVIO;
using UnityEngine;
using Xunit;

// Jobs 21-25: ads, the arena's ad boards, analytics, push and cloud.
public class ServicesTests : GameTest
{
	const string NoVideo = "No video currently available. Please try again later.";

	public ServicesTests()
	{
		OneSignal.Calls.Clear();
		Cloud.Calls.Clear();
		InterstitialAd.Shown.Clear();
		LoadingIndicator.processingMessages.Clear();
		LoadingIndicator.isLoading = false;
	}

	static string Message { get { return ModalPanel.Instance().question.text; } }

	// The menu's first opening makes the manager, which starts the SDK on the first frame; the main menu's
	// interstitial then shows each time the player is back at the menu, unless ads were removed. Closing it loads
	// the next, which here is ready at once for the title screen's request.
	[Fact]
	public void IronSourceInterstitialShowsBackAtTheMainMenuUnlessAdsAreRemoved()
	{
		PlayerPrefs.SetInt("removeAds", 1);
		Load("ScreenTest");
		Step();
		Load("ScreenTest");
		Step();
		Assert.Empty(IronSource.Shown);

		PlayerPrefs.SetInt("removeAds", 0);
		Load("ScreenTest");
		Step();
		Assert.Equal(new[] { "interstitial:mainscreen", "interstitial:titlescreen" }, IronSource.Shown);
	}

	[Fact]
	public void IronSourceRewardedVideoPaysThroughItsCallbackOnceTheSdkHasStarted()
	{
		Load("ScreenTest");
		int paid = 0;
		IronSourceManager.Instance.ShowRewardedVideo(() => paid++, "freecoin");
		Assert.Equal(NoVideo, Message);

		Step();
		Assert.True(IronSourceManager.Instance.IsRewardedVideoAvailable("freecoin"));
		IronSourceManager.Instance.ShowRewardedVideo(() => paid++, "freecoin");
		Assert.Equal(1, paid);
		Assert.Equal(new[] { "rewarded:freecoin" }, IronSource.Shown);
	}

	// The menu's AdMob manager caches the main-menu interstitial; a used ad is reloaded by the next call, so the
	// call after that shows again. A rewarded video loads on the first request and pays on the next.
	[Fact]
	public void AdmobShowsItsMainMenuInterstitialAgainAfterReloadingAndPaysARewardedVideo()
	{
		Load("ScreenTest");
		Step();
		var admob = AdmobManager.Instance;
		for (int i = 0; i < 3; i++) admob.ShowInterstitial(PlacementName.MainMenu);
		Assert.Equal(new[] { "admob-mainmenu-interstitial", "admob-mainmenu-interstitial" }, InterstitialAd.Shown);

		int paid = 0;
		admob.ShowRewardedAds(PlacementName.MainMenu, () => paid++);
		Assert.Equal(NoVideo, Message);
		Assert.Equal(0, paid);
		admob.ShowRewardedAds(PlacementName.MainMenu, () => paid++);
		Assert.Equal(1, paid);

		// Without an AdMob unit nothing is requested (the config is put back even if that throws); the next
		// request still loads a video that pays.
		var ads = GM.Instance.Config.ads;
		GM.Instance.Config.ads = new AdsSettings { units = new List<AdsUnitConfig>() };
		Record.Exception(() => admob.CacheRewarded(PlacementName.MainMenu));
		GM.Instance.Config.ads = ads;
		admob.ShowRewardedAds(PlacementName.MainMenu, () => paid++);
		admob.ShowRewardedAds(PlacementName.MainMenu, () => paid++);
		Assert.Equal(2, paid);

		// A manager the getter made, so read before its Start, keeps itself.
		Restart();
		admob = AdmobManager.Instance;
		Step();
		Assert.True(admob != null);
	}

	[Fact]
	public void AppLovinMutesTheMusicWhileItsInterstitialShowsThenPreloadsTheNext()
	{
		Load("ScreenTest");
		Step();
		GameObject.Find("AppLovinManager").SendMessage("onAppLovinEventReceived", "DISPLAYEDINTER");
		Assert.True(MasterAudio.PlaylistsMuted);

		AppLovinManager.Instance.ShowInterstitial();
		Assert.False(MasterAudio.PlaylistsMuted);
		Assert.True(AppLovin.HasPreloadedInterstitial());
	}

	// Each board shows its ad for the ad's duration, wipes it away (about 3.3 s) and brings the next; only the
	// first board of a group reports the shown ad.
	[Fact]
	public void ArenaBoardsRotateTheirPostersAndReportEachShownAd()
	{
		Load("Test_101");
		var board = GameObject.Find("CourtSideLeft").GetComponent<AdsScroller>();
		Step();
		Assert.Equal("sportsdrink", board.blockA.ads[1].sprite.name);

		Run(5f + 3.5f);
		Assert.Equal(0, board.blockA.transform.GetSiblingIndex());
		Assert.Equal(new[] { "shoes_left", "shoes_right" }, board.blockB.ads.Select(image => image.sprite.name));

		Run(8.5f);
		var reports = GameAnalytics.DesignEvents.Where(e => e.Key.StartsWith("AdScroll:CourtSide:")).ToList();
		Assert.Equal(new[] { "AdScroll:CourtSide:ad_sportsdrink", "AdScroll:CourtSide:ad_shoes" }, reports.Select(e => e.Key));
		Assert.Equal(new float?[] { 5f, 4f }, reports.Select(e => e.Value));
	}

	[Fact]
	public void AnalyticsSendsItsDesignEventsFromOneManagerKeptAcrossScenes()
	{
		var analytics = AnalyticsManager.instance;
		analytics.GetDeviceModel();
		Load("ScreenTest");
		Assert.Same(analytics, AnalyticsManager.instance);
		analytics.SingleTeamSelect(Teams.Alaska, Teams.Ginebra);
		analytics.NemesisGame("Won");
		Assert.Equal(new[] { "StartUp:Devices:Stand-in Android device", "SingleTeamSelect:Alaska:Ginebra",
			"SinglePlayerTeam:Alaska", "SingleOpponentTeam:Ginebra", "NemesisGame:Won" }, GameAnalytics.DesignEvents.Select(e => e.Key));
	}

	[Fact]
	public void TheMenuStartsOneSignalAndListensForParsePushes()
	{
		Load("ScreenTest");
		Step();
		Assert.Equal(new[] { "StartInit YOUR_ONESIGNAL_APP_ID", "HandleNotificationOpened", "EndInit" }, OneSignal.Calls);
		Assert.Equal(1, ParsePushHandlers());
		Load("ScreenTest");
		Step();
		Assert.Equal(1, ParsePushHandlers());
	}

	static int ParsePushHandlers()
	{
		var field = typeof(Parse.ParsePush).GetField("ParsePushNotificationReceived", BindingFlags.NonPublic | BindingFlags.Static);
		var handlers = (Delegate)field.GetValue(null);
		return handlers == null ? 0 : handlers.GetInvocationList().Length;
	}

	// The loading indicator spins while a save is pending; 30 s later the cloud timeout warns.
	[Fact]
	public void CloudSaveWarnsAfterThirtySecondsWhileTheLoadingIndicatorIsUp()
	{
		Load("ScreenTest");
		Step();
		var indicator = Find<LoadingIndicator>();
		LoadingIndicator.Begin("Saving");
		CloudSaveTimeOutController.StartTimeOut(CloudSaveProcess.SAVING);
		Step();
		Assert.True(indicator.indicatorImage.gameObject.activeSelf);
		Assert.Equal("Saving, ", indicator.loadingText.text);

		Run(29f);
		Assert.NotEqual("NETWORK TIMEOUT!", ModalPanel.Instance().header.text);
		Run(1.5f);
		Assert.Equal("NETWORK TIMEOUT!", ModalPanel.Instance().header.text);
		Assert.Equal("Unable to save on cloud. Saving Data Locally...", Message);
	}

	// A finished save ends the timeout silently; a load warns with its own text; a save with a callback asks,
	// and YES runs it. The indicator stays up until every Begin of a name is finished.
	[Fact]
	public void CloudTimeoutBranches()
	{
		Load("ScreenTest");
		Step();
		var indicator = Find<LoadingIndicator>();
		LoadingIndicator.Begin("Saving");
		LoadingIndicator.Begin("Saving");
		LoadingIndicator.Finish("Saving");
		LoadingIndicator.Finish("Unknown");
		Step();
		Assert.True(indicator.indicatorImage.gameObject.activeSelf);
		LoadingIndicator.Finish("Saving");
		CloudSaveTimeOutController.StartTimeOut(CloudSaveProcess.SAVING);
		Run(31f);
		Assert.False(indicator.indicatorImage.gameObject.activeSelf);
		Assert.False(ModalPanel.IsActive());

		LoadingIndicator.Begin("Loading");
		CloudSaveTimeOutController.StartTimeOut(CloudSaveProcess.LOADING);
		Run(31f);
		Assert.Equal("Unable to load on cloud. Loading Data Locally...", Message);
		ModalPanel.Instance().yesButton.onClick.Invoke();

		int saved = 0;
		CloudSaveTimeOutController.StartTimeOut(CloudSaveProcess.SAVING, () => saved++);
		Run(31f);
		Assert.Equal("Unable to save on cloud. Saving Data Locally...", Message);
		ModalPanel.Instance().yesButton.onClick.Invoke();
		Assert.Equal(1, saved);
	}

	// Never signed in: achievements stay locked, and the testers' sign-in is asked for and fails, so no cloud load.
	[Fact]
	public void CloudSignInFailsSoNothingIsLoadedOrUnlocked()
	{
		AchievementModel.UnlockAchievement("CgkIcampaigning");
		SceneKit.Add<CloudOnceTester>("CloudOnceTester", null).Test();
		var script = SceneKit.Add<TestScript>("TestScript", null);
		script.debugText = SceneKit.Label("DebugText", script.transform);
		script.UserClickedOk();
		Assert.Equal(new[] { "Initialize", "SignIn", "Initialize", "SignIn" }, Cloud.Calls);
	}
}
