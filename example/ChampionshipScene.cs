using UnityEngine;

// "Championship_scene": the cup and the claim button.
public static class ChampionshipScene
{
	public static void Build()
	{
		var root = SceneKit.Obj("Championship_scene", null, false);
		root.SetActive(true);
	}
}
