using UnityEngine;

// "splash": the banners SplashScroller shows before the menu.
public static class SplashScene
{
	public static void Build()
	{
		var root = SceneKit.Obj("Splash", null, false);
		// filled in phase 2
		root.SetActive(true);
	}
}
