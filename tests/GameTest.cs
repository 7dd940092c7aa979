using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh program: no objects, an empty save folder, the scene builders installed,
// and the game's own statics back to a new start.
public abstract class GameTest : IDisposable
{
	protected const float Frame = 1f / 30f;

	protected GameTest()
	{
		EngineLoop.Reset();
		Application.SetPersistentDataPath(Path.Combine(Path.GetTempPath(), "basketball-tests", Guid.NewGuid().ToString("N")));
		UnityEngine.Random.InitState(7);
		ResetGame();
		GameScenes.Install();
	}

	public void Dispose()
	{
		EngineLoop.Reset();
	}

	static void ResetGame()
	{
		ResetProgramStatics();
		BSGameManager.quarter = 1;
		SceneLoader.showAd = true;
		SceneLoader.tapToStart = true;
		ThankYouAdsChecker.hasWatchedAds = false;
		DisplayOnce.isShown = false;
		DarkTonic.MasterAudio.MasterAudio.PlayedSounds.Clear();
		DarkTonic.MasterAudio.MasterAudio.FiredCustomEvents.Clear();
		GameAnalyticsSDK.GameAnalytics.DesignEvents.Clear();
		CompleteProject.Purchaser.FailedPurchases.Clear();
		CompleteProject.Purchaser.PurchaseCompleted = null;
		Application.openedUrls.Clear();
	}

	// What a new run of the program starts with: statics at their initial values, caches empty, the SDKs fresh.
	static void ResetProgramStatics()
	{
		UserModel.instance = null;
		ItemConfig.ClearCache();
		RewardConfig.ClearCache();
		PlayerAnimatorController.hash.isLocksEvaluated = false;
		BSGameplaySettings.difficulty_level = 1;
		BSGameplaySettings.campaign_difficulty_level = 1;
		BSGameplaySettings.game_time_index = 0;
		BSGameplaySettings.Game_Quarter_Index = 4;
		BSGameplaySettings.analog_type = 0;
		BSGameplaySettings.electrifyOnOff_index = 0;
		BSGraphicsSettings.level = 1f;
		EveryplayRecorder.isReplayEnabled = EveryplayRecorder.isFullCoverage = EveryplayRecorder.isFaceCamEnabled = false;
		IronSource.Reset();
	}

	// A program restart: every object gone, the saved prefs read back from disk, the profile reloaded on next use.
	protected static void Restart()
	{
		EngineLoop.Reset();
		PlayerPrefs.Reload();
		ResetProgramStatics();
		GameScenes.Install();
	}

	protected static void Load(string scene) { SceneManager.LoadScene(scene); }

	protected static void Run(float seconds) { EngineLoop.Run(seconds, Frame); }

	protected static void Step(int frames = 1)
	{
		for (int i = 0; i < frames; i++) EngineLoop.Step(Frame);
	}

	protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
}
