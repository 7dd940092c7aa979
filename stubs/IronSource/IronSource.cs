// Stands in for the ironSource SDK (IronSource.Agent, IronSourceEvents, IronSourceError, IronSourcePlacement): loads succeed at once, showing raises the SDK's events.
using System;
using System.Collections.Generic;

public class IronSource
{
	public static IronSource Agent { get; private set; } = new IronSource();

	// Every ad shown, as "interstitial:<placement>" or "rewarded:<placement>".
	public static readonly List<string> Shown = new List<string>();

	bool initialized, interstitialLoaded;

	// Host/test: a fresh agent, no ad shown, no handler subscribed.
	public static void Reset()
	{
		Agent = new IronSource();
		Shown.Clear();
		IronSourceEvents.Clear();
	}

	/// <summary>
	/// appKey is ignored and availability becomes true inside this call. The real SDK reports
	/// availability later, once a video is fetched.
	/// </summary>
	public void init(string appKey)
	{
		initialized = true;
		IronSourceEvents.Raise(IronSourceEvents.onRewardedVideoAvailabilityChangedEvent, true);
	}

	/// <summary>
	/// Empty here. The real call logs an integration report.
	/// </summary>
	public void validateIntegration() { }

	public void loadInterstitial()
	{
		interstitialLoaded = true;
		IronSourceEvents.Raise(IronSourceEvents.onInterstitialAdReadyEvent);
	}

	public bool isInterstitialReady() { return interstitialLoaded; }
	/// <summary>
	/// Always false here. The real check follows the placement's capping settings.
	/// </summary>
	public bool isInterstitialPlacementCapped(string placementName) { return false; }
	public bool isRewardedVideoAvailable() { return initialized; }
	public bool isRewardedVideoPlacementCapped(string placementName) { return false; }

	public void showInterstitial() { showInterstitial("DefaultInterstitial"); }

	public void showInterstitial(string placementName)
	{
		if (!interstitialLoaded)
		{
			IronSourceEvents.Raise(IronSourceEvents.onInterstitialAdShowFailedEvent, new IronSourceError(509, "No ads to show"));
			return;
		}
		interstitialLoaded = false;
		Shown.Add("interstitial:" + placementName);
		IronSourceEvents.Raise(IronSourceEvents.onInterstitialAdOpenedEvent);
		IronSourceEvents.Raise(IronSourceEvents.onInterstitialAdShowSucceededEvent);
		IronSourceEvents.Raise(IronSourceEvents.onInterstitialAdClosedEvent);
	}

	public void showRewardedVideo() { showRewardedVideo("DefaultRewardedVideo"); }

	/// <summary>
	/// Every event fires before this method returns. The real SDK raises them as the video plays.
	/// </summary>
	public void showRewardedVideo(string placementName)
	{
		if (!initialized)
		{
			IronSourceEvents.Raise(IronSourceEvents.onRewardedVideoAdShowFailedEvent, new IronSourceError(509, "No ads to show"));
			return;
		}
		Shown.Add("rewarded:" + placementName);
		IronSourceEvents.Raise(IronSourceEvents.onRewardedVideoAdOpenedEvent);
		IronSourceEvents.Raise(IronSourceEvents.onRewardedVideoAdStartedEvent);
		IronSourceEvents.Raise(IronSourceEvents.onRewardedVideoAdEndedEvent);
		IronSourceEvents.Raise(IronSourceEvents.onRewardedVideoAdRewardedEvent, new IronSourcePlacement());
		IronSourceEvents.Raise(IronSourceEvents.onRewardedVideoAdClosedEvent);
	}
}

public static class IronSourceEvents
{
	public static Action onRewardedVideoAdOpenedEvent;
	public static Action onRewardedVideoAdClosedEvent;
	public static Action onRewardedVideoAdStartedEvent;
	public static Action onRewardedVideoAdEndedEvent;
	public static Action<bool> onRewardedVideoAvailabilityChangedEvent;
	public static Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
	public static Action onInterstitialAdReadyEvent;
	public static Action<IronSourceError> onInterstitialAdLoadFailedEvent;
	public static Action onInterstitialAdShowSucceededEvent;
	public static Action<IronSourceError> onInterstitialAdShowFailedEvent;
	public static Action onInterstitialAdClickedEvent;
	public static Action onInterstitialAdOpenedEvent;
	public static Action onInterstitialAdClosedEvent;

	internal static void Raise(Action e) { if (e != null) e(); }
	internal static void Raise<T>(Action<T> e, T arg) { if (e != null) e(arg); }

	internal static void Clear()
	{
		onRewardedVideoAdOpenedEvent = onRewardedVideoAdClosedEvent = onRewardedVideoAdStartedEvent = onRewardedVideoAdEndedEvent = null;
		onRewardedVideoAvailabilityChangedEvent = null;
		onRewardedVideoAdRewardedEvent = null;
		onRewardedVideoAdShowFailedEvent = onInterstitialAdLoadFailedEvent = onInterstitialAdShowFailedEvent = null;
		onInterstitialAdReadyEvent = onInterstitialAdShowSucceededEvent = onInterstitialAdClickedEvent = onInterstitialAdOpenedEvent = onInterstitialAdClosedEvent = null;
	}
}

public class IronSourceError
{
	readonly string description;

	public IronSourceError(int code, string description) { this.description = description; }

	public string getDescription() { return description; }
}

public class IronSourcePlacement
{
}
