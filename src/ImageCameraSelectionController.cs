/*
 * Keeps a static handle to the most recently awakened instance so other code can show or hide its
 * holder object.
 */
using UnityEngine;

public class ImageCameraSelectionController : MonoBehaviour
{
	public GameObject holder;
	private static ImageCameraSelectionController instance = null;

	public static ImageCameraSelectionController Instance {
		get {
			return instance;
		}
	}

	void Awake()
	{
		// Each Awake overwrites the handle, so the last instance to wake is the one returned.
		instance = this;
	}

	public void Show()
	{
		holder.SetActive (true);
	}

	public void Hide()
	{
		holder.SetActive (false);
	}
}
