/*
 * Fades an image in and out while it spins, then rests three seconds before repeating. The first
 * cycle starts after a delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpotlightImage : MonoBehaviour {

	public float delay = 0;
	private float newDelay;

	private RectTransform rect;
	private Image img;
	private float elapsed;
	private float wait;
	private float dir = 1;
	private float mult = 4f;

	void Awake () {
		rect = GetComponent<RectTransform>();
		img = GetComponent<Image>();
	}

	void OnEnable () {
		// Example: delay 8 gives 8 / 4 + 3 = 5 seconds before the first fade.
		newDelay = delay / mult + 3;

		dir = 1;
		elapsed = 0;
		wait = 0;

		rect.localScale = Vector3.one;
		Color color = img.color;
		color.a = 0;
		img.color = color;

		rect.Rotate( Vector3.forward * Random.value * 360 );
	}
	
	void Update () {

		if (newDelay > 0) {
			newDelay -= Time.deltaTime;
			return;
		}

		if (wait > 0) {
			wait -= Time.deltaTime;
			return;
		}
		// Alpha changes by 2 per second, so each fade in or out takes half a second. The image
		// turns 180 degrees per second only while fading.
		elapsed += Time.deltaTime * dir * mult * 0.5f;

		rect.Rotate( Vector3.forward * Time.deltaTime * 180 );

		if (elapsed > 1) {
			dir = -1;

			elapsed = 1;
		} else if (elapsed < 0) {
			dir = 1;

			elapsed = 0;
			wait = 3;
		}

		Color color = img.color;
		color.a = elapsed;
		img.color = color;
	}
}
