using UnityEngine;

// "ScreenTest": the menu scene (main menu, title, versus, settings, modal, coin HUD, store, campaign).
public static partial class MenuScene
{
	public static void Build()
	{
		var root = SceneKit.Obj("ScreenTest", null, false);
		var store = BuildStore(root.transform);
		var campaign = BuildCampaign(root.transform);
		BuildServices(root.transform);
		root.SetActive(true);
	}
}
