/*
 * Sets the sibling Image's sprite once when enabled, or hides the Image when that sprite is
 * missing, then removes this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImagePlatformSwapper : MonoBehaviour {
	public Sprite iosImage;
	public Sprite androidImage;

	void OnEnable () {
		ApplySprite(androidImage);
	}

	private void ApplySprite (Sprite sprite) {
		if (sprite == null) {
			GetComponent<Image>().enabled = false;
		} else {
			GetComponent<Image>().sprite = sprite;
		}
		Destroy(this);
	}
}
