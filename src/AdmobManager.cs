/*
 * Loads and shows AdMob interstitial and rewarded video ads by placement. Interstitials are kept
 * in a list with one wrapper per placement, created on the first cache request from the game's ad
 * unit config. Each wrapper's pending flag blocks a second load while one is in flight, and that
 * ad's loaded or failed event clears it. The rewarded video is one shared ad guarded by a single
 * flag in the same way, and its reward event runs the callback stored by the latest
 * ShowRewardedAds. The interstitial cache and show paths return early when the user has removed
 * ads.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using TALDEVIO;

public class AdmobManager:MonoBehaviour
{
	private static AdmobManager instance = null;
	private bool isRequestingCacheRewarded = false;

	private List<AdmobInterstitial> admobInterstitials = new List<AdmobInterstitial> ();

	/// <summary>
	/// Returns the stored instance, else one found in the scene, else a new object with this
	/// component, which claims the role in its own Start.
	/// </summary>
	public static AdmobManager Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<AdmobManager> ();
			}

			if (instance == null)
				instance = new GameObject ().AddComponent<AdmobManager> ();

			return instance;
		}
	}

	public RewardBasedVideoAd rewardBasedVideo {
		get {
			return RewardBasedVideoAd.Instance;
		}
	}

	void Start ()
	{
		// A duplicate destroys itself before subscribing, so the shared rewarded ad gets only one
		// set of handlers.
		if (!IsMainInstance ())
			return;


		rewardBasedVideo.OnAdLoaded += (object sender, EventArgs e) => {
			isRequestingCacheRewarded = false;
		};

		rewardBasedVideo.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs e) => {
			isRequestingCacheRewarded = false;
		};

		// The field is read when the reward arrives, so a later ShowRewardedAds changes which
		// callback runs.
		rewardBasedVideo.OnAdRewarded += (object sender, Reward e) => {
			if(onRewardedCompleted != null)
				onRewardedCompleted();
		};

		CacheInterstitial (PlacementName.MainMenu);
	}

	#region Cache all inter
	public void CacheAllInterstitials ()
	{
		for (int i = 0, count = admobInterstitials.Count; i < count; i++) {
			AdmobInterstitial admobAds = admobInterstitials [i];
			CacheInterstitial (admobAds, admobAds.config.placement);
		}
	}
	#endregion

	#region UTILS
	/// <summary>
	/// If AdManager instance not assigned, get this script reference.
	/// If there are multiple AdManager instance, destroy this multiple AdManager
	/// </summary>
	/// <returns></returns>
	private bool IsMainInstance ()
	{
		// Instance may already hold this object when it was read before this Start.
		if (instance == null || instance == this) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
			return false;
		}

		return true;
	}
	#endregion

	#region Cache Interstitial (No Param NotForceFill)

	AdmobInterstitial GetInterstial (PlacementName placement)
	{
		for (int i = 0, count = admobInterstitials.Count; i < count; i++) {
			AdmobInterstitial admobAds = admobInterstitials [i];
			if (admobAds != null && admobAds.config.unitType == UnitType.Interstitial && admobAds.config.placement == placement)
				return admobAds;
		}

		return null;
	}

	AdmobInterstitial GetAnyAvailableInterstitial ()
	{
		for (int i = 0, count = admobInterstitials.Count; i < count; i++) {
			AdmobInterstitial admobAds = admobInterstitials [i];
			if (admobAds != null && admobAds.config.unitType == UnitType.Interstitial && admobAds.interstitial.IsLoaded())
				return admobAds;
		}

		return null;
	}
	#endregion

	#region Cache Interstitial

	public void CacheInterstitial (PlacementName placement)
	{
		AdmobInterstitial inter = GetInterstial (placement);
		CacheInterstitial (inter, placement);
	}

	void CacheInterstitial (AdmobInterstitial inter, PlacementName placement)
	{
		if (UserModel.instance.IsRemoveAds)
			return;

		InterstitialAd admobInter = null;
		// The first request for a placement builds the ad and its wrapper; with no AdMob unit
		// configured, nothing is stored and later calls repeat the lookup.
		if (inter == null) {
			AdsUnitConfig adsUnitConfig = GM.Instance.Config.ads.GetAdsUnitConfig (AdsServiceNetwork.AdMob, placement);
			if (adsUnitConfig == null)
				return;

			admobInter = new InterstitialAd (adsUnitConfig.unitId);
			inter = new AdmobInterstitial ();

			admobInter.OnAdLoaded += (object sender, EventArgs e) => {
				inter.hasPendingCacheRequest = false;
			};

			admobInter.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs e) => {
				inter.hasPendingCacheRequest = false;
			};

			inter.config = adsUnitConfig;
			inter.interstitial = admobInter;

			admobInterstitials.Add (inter);
		}

		// A loaded ad or one still loading is left alone, so repeated calls send at most one
		// request until the load ends.
		if (!inter.interstitial.IsLoaded () && !inter.hasPendingCacheRequest) {
			inter.hasPendingCacheRequest = true;
			AdRequest request = new AdRequest.Builder ().Build ();
			inter.interstitial.LoadAd (request);
		}
	}

	#endregion

	#region Show Interstitial Ads

	public void ShowInterstitial (PlacementName placement, bool isForceFill = false, bool isForceShow = false)
	{
		if (UserModel.instance.IsRemoveAds)
			return;

		AdmobInterstitial inter = GetInterstial (placement);
		bool IsShownReady = false;

		// With isForceFill, an unloaded placement falls back to the first loaded interstitial of
		// any placement; if none is loaded, the placement's own ad is requested for later.
		if (inter != null && inter.interstitial.IsLoaded ()) {
			IsShownReady = true;
		} else if (isForceFill) {
			inter = GetAnyAvailableInterstitial ();
		}

		if (inter != null && inter.interstitial.IsLoaded ())
			inter.interstitial.Show ();
		else
			CacheInterstitial (placement);

		// With isForceShow, the placement's own ad is also shown by a coroutine that checks each
		// frame until it has loaded.
		if (isForceShow) {
			inter = GetInterstial (placement);
			if (inter != null) {
				StartCoroutine (WaitShowInterstitial (inter.interstitial));
			}
		}
	}

	IEnumerator WaitShowInterstitial (InterstitialAd interstitial)
	{
		while (!interstitial.IsLoaded()) {
			yield return null;
		}

		interstitial.Show ();
		yield return null;
	}
	#endregion

	#region Cache Rewarded Ads

	public void CacheRewarded (PlacementName placement)
	{
		// Nothing is requested while a video is ready or a load is in flight.
		if (rewardBasedVideo.IsLoaded ())
			return;

		if (isRequestingCacheRewarded)
			return;

		// A placement without an AdMob unit requests nothing and leaves the flag clear.
		AdsUnitConfig adsUnitConfig = GM.Instance.Config.ads.GetAdsUnitConfig (AdsServiceNetwork.AdMob, placement);
		if (adsUnitConfig == null)
			return;

		isRequestingCacheRewarded = true;
		AdRequest request = new AdRequest.Builder ().Build ();

		rewardBasedVideo.LoadAd (request, adsUnitConfig.unitId);
	}

	#endregion

	private Action onRewardedCompleted;
	#region Show Video Rewarded Ads

	public void ShowRewardedAds (PlacementName placement, Action onComplete)
	{
		if (rewardBasedVideo.IsLoaded ()) {
			// The callback is stored only when a video is ready; otherwise the player sees a
			// message and a load starts.
			onRewardedCompleted = onComplete;
			rewardBasedVideo.Show ();
		}
		else {
			ModalPanel.ShowSimple("No video currently available. Please try again later.");
			CacheRewarded(placement);
		}
	}

	IEnumerator WaitShowRewardedAvailability ()
	{
		while (!rewardBasedVideo.IsLoaded()) {
			yield return null;
		}

		rewardBasedVideo.Show ();
		yield return null;
	}

	#endregion
}

/// <summary>
/// Pairs one placement's config with its AdMob interstitial and a flag that stays set from the
/// request until loading succeeds or fails.
/// </summary>
public class AdmobInterstitial
{
	public AdsUnitConfig config;
	public InterstitialAd interstitial;
	public bool hasPendingCacheRequest = false;


}
