/*
 * Builds the cup scene under an inactive root that is activated only at the end. A
 * ChampionSceneController gets a title effect and, for each of six cups, a Trophy holding four
 * objects, one per difficulty. The Claim button calls the controller's Click.
 */
using System.Collections.Generic;
using UnityEngine;

// "Championship_scene": the cup (one trophy per cup and difficulty), its title, the claim button and the reward popup.
public static class ChampionshipScene
{
	static readonly CupType[] cups = { CupType.COMMISSIONERS_CUP, CupType.ALLFILIPINO_CUP, CupType.RENRIVIK_CUP, CupType.GOVERNORS_CUP, CupType.GRANDSLAM_CUP, CupType.CHRISTMAS_CUP };

	public static void Build()
	{
		var root = SceneKit.Obj("Championship_scene", null, false);
		var controller = root.AddComponent<ChampionSceneController>();
		controller.textFx = SceneKit.Add<TextFx.TextFxNative>("Title", root.transform);
		controller.trophies = new List<ChampionSceneController.Trophy>();
		foreach (CupType cup in cups)
		{
			var trophy = new ChampionSceneController.Trophy { cupType = cup, trophiesInstances = new List<GameObject>() };
			// Difficulty d goes to index d-1, so COMMISSIONERS_CUP gets the objects
			// COMMISSIONERS_CUP-1 to COMMISSIONERS_CUP-4 at indexes 0 to 3.
			for (int d = 1; d <= 4; d++) trophy.trophiesInstances.Add(SceneKit.Obj(cup + "-" + d, root.transform));
			controller.trophies.Add(trophy);
		}
		SceneKit.Button("Claim", root.transform, controller.Click);
		SceneKit.Modal(root.transform);
		root.SetActive(true);
	}
}
