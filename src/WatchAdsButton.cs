/*
 * Shows a rewarded video on click, passing a callback that pays the AdsFreeCoin reward code
 * through RewardViaCode.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Parse;

public class WatchAdsButton : MonoBehaviour
{

    static System.Action onRewarded;

    public void OnClick()
    {
        IronSourceManager.Instance.ShowRewardedVideo(() =>
        {
            UserModel.instance.RewardViaCode("AdsFreeCoin");
        },"freecoin");
    }
   
}
