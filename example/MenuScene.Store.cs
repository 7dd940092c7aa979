using UnityEngine;

// The store inside "ScreenTest".
public static partial class MenuScene
{
	static BSStoreMenu BuildStore(Transform root)
	{
		return null;
	}
}
