/*
 * Loads ad sprites from Resources and hands them to the scroller arrays for four stadium
 * positions. Start first fills adsDict from all four config lists, keyed by ad id. Only then does
 * it build each position's array from that dictionary, so every id is already present when it is
 * looked up. The first scroller of each group gets the completion callback, which forwards to
 * analytics.
 */
using System.Collections.Generic;
using UnityEngine;

public class CourtAdManager : MonoBehaviour
{
    public AdsConfig adsConfig;
    public AdsScroller[] courtside;
    public AdsScroller[] ringSide;
    public AdsScroller[] middleStadium;
    public AdsScroller[] topStadium;
    public Dictionary<string, AdModel2> adsDict;

    private void Start()
    {
        adsDict = new Dictionary<string, AdModel2>();
        LoadSprite(adsConfig.courtSide);
        LoadSprite(adsConfig.ringSide);
        LoadSprite(adsConfig.middleStadium);
        LoadSprite(adsConfig.TopStadium);

        LoadToScrollers(AdType.CourtSide, courtside, adsConfig.courtSide);
        LoadToScrollers(AdType.RingSide, ringSide, adsConfig.ringSide);
        LoadToScrollers(AdType.MiddleStadium, middleStadium, adsConfig.middleStadium);
        LoadToScrollers(AdType.TopStadium, topStadium, adsConfig.TopStadium);
    }

    void LoadSprite(List<AdModel> modelList) {
        foreach (AdModel model in modelList) {
            // An id loaded from an earlier list is skipped, so an ad shared by two positions is
            // loaded once and both use the same AdModel2.
            if (adsDict.ContainsKey(model.id)) {
                continue;
            }
            AdModel2 model2 = new AdModel2();
            model2.adID = model.id;
            model2.duration = model.duration;
            model2.displayType = model.type;
            // One slot per sprite path; a path Resources cannot resolve leaves null in its slot.
            model2.sprites = new Sprite[model.spriteLocation.Count];
            for (int i = 0; i < model.spriteLocation.Count; i++) {
                model2.sprites[i] = Resources.Load<Sprite>(model.spriteLocation[i]);
            }
            adsDict.Add(model.id, model2);
        }
    }


    void LoadToScrollers(AdType type, AdsScroller[] scrollers, List<AdModel> modelList) {
        var list = new List<string>();
        foreach (AdModel model in modelList) {
            list.Add(model.id);
        }
        // The array keeps the config order, including repeated ids.
        var modelArray = new AdModel2[list.Count];
        for (int i = 0; i < list.Count; i++)  {
            modelArray[i] = adsDict[list[i]];
        }
        // Only the first scroller reports completions, so analytics gets one event per group; the
        // rest receive a null callback.
        bool isFirst = true;
        foreach (var item in scrollers) {
            if (isFirst) {
                isFirst = false;
                item.InitializeAds(type, modelArray, ScrollComplete);
            } else {
                item.InitializeAds(type, modelArray, null);
            }
        }
    }

    public void ScrollComplete(string adID, string adType, float duration) {
        AnalyticsManager.instance.ScrollComplete(adID, adType, duration);
    }
}


/// <summary>
/// Runtime form of an ad: its id, duration and display type, with the sprite paths resolved to
/// Sprite objects.
/// </summary>
public class AdModel2 {
    public string adID;
    public float duration;
    public AdDisplayType displayType;
    public Sprite[] sprites;
}
