/*
 * Wraps the ad SDK in one persistent manager that is found or created on demand. Start subscribes
 * it to the SDK's rewarded and interstitial events once, initializes the SDK and preloads an
 * interstitial. Show calls pass through availability, capping and ad-removal checks. A rewarded
 * show stores the caller's callback, which runs when the SDK later raises its reward event.
 * Closing an interstitial loads the next one.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class IronSourceManager : MonoBehaviour {

    private static IronSourceManager instance;
    /// <summary>
    /// Looks in three places in turn: the cached field, then any manager already in the scene, then
    /// a new GameObject. AddComponent runs Awake at once, so a manager created here is also kept
    /// across scene loads.
    /// </summary>
    public static IronSourceManager Instance
    {
        get
        {
            if (instance == null) {
                instance = FindObjectOfType<IronSourceManager>();
            }

            if (instance == null) {
                instance = new GameObject().AddComponent<IronSourceManager>();
            }

            return instance;
        }
    }

    private void Awake()
    {
        // The first manager to wake survives scene loads, also when Instance found it before this
        // Awake. Any later copy destroys its own GameObject so the kept one stays the single manager.
        if (instance == null || instance == this)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        IronSourceInit();
    }

    [HideInInspector]
    public bool isRewardedVideoReady;

    // The Action to execute after user completes rewarded video
    [HideInInspector]
    public System.Action onRewardedVideoCompleted;

    [HideInInspector]
    public bool isInterstitialReady;

    /// <summary>
    /// Guards against calling init twice, which would subscribe every handler again and run each
    /// event handler twice.
    /// </summary>
    bool isIronSourceInit = false;
    void IronSourceInit() {
        if (isIronSourceInit) return;
        isIronSourceInit = true;

        IronSourceEvents.onRewardedVideoAdOpenedEvent += this.RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += this.RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += this.RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += this.RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += this.RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += this.RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += this.RewardedVideoAdShowFailedEvent;

        IronSourceEvents.onInterstitialAdReadyEvent += this.InterstitialAdReadyEvent;
        IronSourceEvents.onInterstitialAdLoadFailedEvent += this.InterstitialAdLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent += this.InterstitialAdShowSucceededEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent += this.InterstitialAdShowFailedEvent;
        IronSourceEvents.onInterstitialAdClickedEvent += this.InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent += this.InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent += this.InterstitialAdClosedEvent;

        // Init comes after the subscriptions so that events raised during startup reach the
        // handlers.
        IronSource.Agent.init("YOUR_IRONSOURCE_APP_KEY");
        IronSource.Agent.loadInterstitial();
    }

    /// <summary>
    /// With an empty placement only general availability is checked; with a name, a capped
    /// placement reports false even when a video is loaded.
    /// </summary>
    public bool IsRewardedVideoAvailable(string placement = "") {
        if (IronSource.Agent.isRewardedVideoAvailable()) {
            if (placement.Length > 0) {
                return !IronSource.Agent.isRewardedVideoPlacementCapped(placement);
            } else {
                return true;
            }
        }
        return false;
    }

    public void ShowRewardedVideo(System.Action onComplete, string placement = "") {
        if (!IronSource.Agent.isRewardedVideoAvailable()) {
            ModalPanel.ShowSimple("No video currently available. Please try again later.");
            return;
        }

        // Only one callback is held at a time, so each call replaces the one stored by the call
        // before it.
        onRewardedVideoCompleted = onComplete;

        if (placement.Length > 0) {
            if (!IronSource.Agent.isRewardedVideoPlacementCapped(placement)) {
                IronSource.Agent.showRewardedVideo(placement);
            } else {
                ModalPanel.ShowSimple("No video currently available. Please try again later.");
            }
        } else {
            IronSource.Agent.showRewardedVideo();
        }
    }

    /// <summary>
    /// Returns without any message when ads are removed, when no interstitial is loaded, or when
    /// the placement is capped.
    /// </summary>
    public void ShowInterstitial(string placement = "") {
        if (UserModel.instance.IsRemoveAds) {
            return;
        }

        if (!IronSource.Agent.isInterstitialReady()) return;

        if (placement.Length > 0) {
            if (!IronSource.Agent.isInterstitialPlacementCapped(placement)) {
                IronSource.Agent.showInterstitial(placement);
            }
        } else {
            IronSource.Agent.showInterstitial();
        }
    }

    void OnApplicationPause(bool isPaused)
    {

    }

    #region Rewarded Video

    void RewardedVideoAdOpenedEvent()
    {
    }

    void RewardedVideoAdClosedEvent()
    {
    }

    void RewardedVideoAvailabilityChangedEvent(bool available)
    {
        // Mirrors what the SDK reports, but IsRewardedVideoAvailable asks the agent directly
        // instead of reading this field.
        isRewardedVideoReady = available;
    }

    void RewardedVideoAdStartedEvent()
    {

    }

    void RewardedVideoAdEndedEvent()
    {
    }

    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        if (onRewardedVideoCompleted != null) {
            // Runs from the SDK's reward event rather than from ShowRewardedVideo, so the reward
            // is granted only after the SDK confirms it.
            onRewardedVideoCompleted();
        }
    }

    void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
        
    }
    #endregion

    #region Interstitial

    void InterstitialAdLoadFailedEvent(IronSourceError error)
    {
    }

    void InterstitialAdShowSucceededEvent()
    {
    }

    void InterstitialAdShowFailedEvent(IronSourceError error)
    {
    }

    void InterstitialAdClickedEvent()
    {
    }

    void InterstitialAdClosedEvent()
    {
        // A shown interstitial is used up; the next one is loaded for the following request.
        IronSource.Agent.loadInterstitial();
    }

    void InterstitialAdReadyEvent()
    {
        // ShowInterstitial checks readiness with the agent itself instead of reading this flag.
        isInterstitialReady = true;
    }

    void InterstitialAdOpenedEvent()
    {
    }
    #endregion

}
