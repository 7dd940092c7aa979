using UnityEngine;

// The arena's ad boards inside "Test_101".
public static partial class MatchScene
{
	static void BuildAdBoards(Transform root)
	{
	}
}
