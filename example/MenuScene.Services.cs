using UnityEngine;

// The ad, analytics, push and cloud objects the menu scene holds.
public static partial class MenuScene
{
	static void BuildServices(Transform root)
	{
	}
}
