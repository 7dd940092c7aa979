/*
 * Builds the splash root with SplashScroller and three banners, each with a CanvasGroup and 1.5
 * seconds of display; only the first starts visible, and the root activates last, after the array
 * is filled.
 */
using UnityEngine;

// "splash": the banners SplashScroller shows before the menu.
public static class SplashScene
{
	public static void Build()
	{
		var root = SceneKit.Obj("Splash", null, false);
		var scroller = root.AddComponent<SplashScroller>();
		string[] names = { "StudioLogo", "LeagueLogo", "Disclaimer" };
		scroller.banners = new SplashScroller.IntroBanner[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			var banner = SceneKit.Obj(names[i], root.transform, i == 0);
			banner.AddComponent<CanvasGroup>();
			scroller.banners[i] = new SplashScroller.IntroBanner { gameObject = banner, displayTime = 1.5f };
		}
		root.SetActive(true);
	}
}
