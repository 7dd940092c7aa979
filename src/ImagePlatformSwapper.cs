using UnityEngine;
using UnityEngine.UI;

public class ImagePlatformSwapper : MonoBehaviour {
	public Sprite iosImage;
	public Sprite androidImage;

	void OnEnable () {
		// Always applies the android sprite, whatever the platform.
		ApplyTexture(androidImage);
	}

	private void ApplyTexture (Sprite tex) {
		if (tex == null) {
			GetComponent<Image>().enabled = false;
		} else {
			GetComponent<Image>().sprite = tex;
		}
		// Removes only this component, so the swap happens once on first enable.
		Destroy(this);
	}
}
