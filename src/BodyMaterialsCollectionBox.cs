using UnityEngine;

/// <summary>
/// Scene-wide table of shared body art; FaceSwapper takes back-of-head sprites from it by index.
/// </summary>
public class BodyMaterialsCollectionBox : MonoBehaviour
{
	public static BodyMaterialsCollectionBox Instance;

	public Sprite[] backSprites;

	void Awake()
	{
		Instance = this;
	}
}
