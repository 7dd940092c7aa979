/*
 * Builds the ad-board group. Three ad models are created once and shared between the
 * CourtAdManager's four placement lists. Each placement gets its scrollers, and each scroller gets
 * two poster blocks of two Image panels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The arena's ad boards inside "Test_101": CourtAdManager fills each group of scrollers from its AdsConfig.
public static partial class MatchScene
{
	static void BuildAdBoards(Transform root)
	{
		var boards = SceneKit.Obj("AdBoards", root);
		var manager = boards.AddComponent<CourtAdManager>();
		AdModel drink = NewAd("ad_sportsdrink", 5f, AdDisplayType.single, "Ads/sportsdrink");
		AdModel shoes = NewAd("ad_shoes", 4f, AdDisplayType.sequence, "Ads/shoes_left", "Ads/shoes_right");
		AdModel bank = NewAd("ad_bank", 6f, AdDisplayType.single, "Ads/bank");
		// The same AdModel objects appear in several lists: shoes is in courtSide and ringSide,
		// and bank is in three lists. A change to one model therefore shows in every placement
		// that uses it.
		manager.adsConfig = new AdsConfig
		{
			courtSide = new List<AdModel> { drink, shoes },
			ringSide = new List<AdModel> { shoes, bank },
			middleStadium = new List<AdModel> { bank },
			TopStadium = new List<AdModel> { drink, bank },
		};
		// Court side is the only placement with two scrollers; the others get one each.
		manager.courtside = new[] { NewAdScroller("CourtSideLeft", boards.transform), NewAdScroller("CourtSideRight", boards.transform) };
		manager.ringSide = new[] { NewAdScroller("RingSide", boards.transform) };
		manager.middleStadium = new[] { NewAdScroller("MiddleStadium", boards.transform) };
		manager.topStadium = new[] { NewAdScroller("TopStadium", boards.transform) };
	}

	static AdModel NewAd(string id, float duration, AdDisplayType type, params string[] sprites)
	{
		// The params sprites become a new list: the single ads are given one sprite and the
		// sequence ad two.
		return new AdModel { id = id, duration = duration, type = type, spriteLocation = new List<string>(sprites) };
	}

	// Two poster blocks of two panels each; block A, the last child, is drawn in front and shows the first ad.
	static AdsScroller NewAdScroller(string name, Transform parent)
	{
		var scroller = SceneKit.Add<AdsScroller>(name, parent);
		scroller.blockB = NewPosterBlock("BlockB", scroller.transform);
		scroller.blockA = NewPosterBlock("BlockA", scroller.transform);
		return scroller;
	}

	static AdPosterBlock NewPosterBlock(string name, Transform parent)
	{
		var block = SceneKit.Add<AdPosterBlock>(name, parent);
		block.ads = new[] { SceneKit.Add<Image>("Panel1", block.transform), SceneKit.Add<Image>("Panel2", block.transform) };
		return block;
	}
}
