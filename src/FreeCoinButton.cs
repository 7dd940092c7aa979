/*
 * Drives a free-coin button whose click does one of three things, chosen by config.freeType: check
 * for an installed app, open a URL, or play a rewarded video. Start checks availability once. For
 * WatchAds, Update keeps polling the ad network until a video is ready, and the button is dimmed
 * to half alpha until then. Goal rewards hide the button once their reward code is unlocked. Ad
 * rewards go through RewardViaCode and leave the button visible.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FreeCoinButton : TALDEVIO.QGMonobehaviour
{
    public FreeCoinConfig config;
    public Image icon;
    public Text label;
    /// <summary>
    /// Once this is false, Update polls ad availability every frame.
    /// </summary>
    bool hasAdsAvailable;

    void Start()
    {
        CheckAvailability();
    }
    public void OnClick()
    {
        if (config == null) return;
        switch (config.freeType)
        {
            case FreeCoinType.AppInstalled:
                // If the app is missing, only the store URL opens; the reward can be claimed on a
                // later click, after the app is installed.
                if (IsAppInstalled())
                {
                    ClaimGoalReward();
                }
                else
                {
                    Application.OpenURL(config.url);
                }
                break;
            case FreeCoinType.OpenURL:
                Application.OpenURL(config.url);
                // The reward is granted right after the URL opens, whether or not the page is
                // actually visited.
                ClaimGoalReward();
                break;
            case FreeCoinType.WatchAds:
                // Set to false before the video so that the button dims and Update resumes polling
                // for the next ad.
                hasAdsAvailable = false;
                UpdateCanvasGroupAvailability(hasAdsAvailable);
                IronSourceManager.Instance.ShowRewardedVideo(() =>
                {
                    UserModel.instance.RewardViaCode(config.rewardCode);
                }, "freecoin");
                break;
        }
    }
    void Update()
    {
        if (config == null) return;
        // Polling stops once a video is reported ready and resumes only after a click clears the
        // flag.
        if (config.freeType == FreeCoinType.WatchAds && !hasAdsAvailable)
        {
            hasAdsAvailable = IronSourceManager.Instance.IsRewardedVideoAvailable("freecoin");
            UpdateCanvasGroupAvailability(hasAdsAvailable);
        }
    }
    void ClaimGoalReward()
    {
        if (config == null) return;

        UserModel.instance.RewardGoalViaCode(config.rewardCode);
        // Rechecking deactivates the button as soon as the goal is recorded as unlocked.
        CheckAvailability();
    }
    void UpdateCanvasGroupAvailability(bool isAvailable)
    {
        if (isAvailable)
        {
            ChangeCanvasGroupAlpha(1.0f);
        }
        else
        {
            ChangeCanvasGroupAlpha(0.5f);
        }
    }
    void ChangeCanvasGroupAlpha(float alpha)
    {
        var canvasGroup = GetComponent<CanvasGroup>();
        // Without a CanvasGroup the dimming is silently skipped.
        if (canvasGroup != null) canvasGroup.alpha = alpha;
    }
    void CheckAvailability()
    {
        if (config == null) return;
        if (config.freeType == FreeCoinType.WatchAds)
        {
            hasAdsAvailable = IronSourceManager.Instance.IsRewardedVideoAvailable("freecoin");
            UpdateCanvasGroupAvailability(hasAdsAvailable);
        }
        // Applies to every free type. Deactivating the GameObject also stops Update.
        gameObject.SetActive(!UserModel.instance.unlockedGoals.IsUnlocked(config.rewardCode));
    }
    bool IsAppInstalled()
    {
        if (config == null) return false;
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        Debug.Log(" ********LaunchOtherApp ");
        AndroidJavaObject launchIntent = null;
        try
        {
            // getLaunchIntentForPackage returns null when no launchable package has this id. A
            // thrown exception is logged and also counts as not installed.
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", config.appId);
        }
        catch (Exception ex)
        {
            Debug.Log("exception" + ex.Message);
        }
        if (launchIntent == null)
            return false;
        return true;
    }
}
