/*
 * Every frame, this copies position, rect size, rotation and local scale from toMirror, so this
 * element visually tracks it.
 */
using UnityEngine;

public class MirrorPictureController : MonoBehaviour
{
	public Transform toMirror;

	void Update ()
	{
		transform.position = toMirror.position;
		// The size is read from the target's computed rect rather than its sizeDelta.
		GetComponent<RectTransform> ().sizeDelta = new Vector2 (toMirror.GetComponent<RectTransform> ().rect.width, toMirror.GetComponent<RectTransform> ().rect.height);
		GetComponent<RectTransform> ().rotation = toMirror.GetComponent<RectTransform> ().rotation;
		transform.localScale = toMirror.transform.localScale;
	}
}
