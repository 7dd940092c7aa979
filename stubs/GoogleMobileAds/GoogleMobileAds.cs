// Stands in for Google Mobile Ads (GoogleMobileAds.Api, the RewardBasedVideoAd API): loads succeed at once; a loaded ad is used up by Show.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class Reward : EventArgs
	{
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		// The unit ids of the interstitials shown.
		public static readonly List<string> Shown = new List<string>();

		readonly string unitId;
		bool loaded;

		public InterstitialAd(string adUnitId) { unitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
		}

		public bool IsLoaded() { return loaded; }

		/// <summary>
		/// Only records the unit id here. The real ad also fires its opening and closed events.
		/// </summary>
		public void Show()
		{
			if (loaded) Shown.Add(unitId);
			loaded = false;
		}
	}

	public class RewardBasedVideoAd
	{
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;

		bool loaded;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			loaded = true;
			if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
		}

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			// Gives the reward inside Show, with no open or close events.
			if (!loaded) return;
			loaded = false;
			if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
		}
	}
}
