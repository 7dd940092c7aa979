using UnityEngine;

// The quarter screen inside "Test_101" (inactive until the clock ends).
public static partial class MatchScene
{
	static QuarterScreen BuildQuarterScreen(Transform root)
	{
		return null;
	}
}
