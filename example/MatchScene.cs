using UnityEngine;

// "Test_101": the match (game manager, four players, ball, baskets, camera, crowd, momentum bars, quarter screen).
public static partial class MatchScene
{
	public static void Build()
	{
		var root = SceneKit.Obj("Test_101", null, false);
		var quarterScreen = BuildQuarterScreen(root.transform);
		BuildAdBoards(root.transform);
		root.SetActive(true);
	}
}
