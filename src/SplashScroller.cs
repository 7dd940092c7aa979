/*
 * Shows intro banners in turn, each for its displayTime in seconds, then loads the ScreenTest
 * scene. At Start, each banner that has a CanvasGroup fades in from zero over 6 seconds.
 */
using UnityEngine;
using DG.Tweening;

public class SplashScroller : MonoBehaviour {

	[System.Serializable]
	public class IntroBanner {
		public GameObject gameObject;
		public float displayTime = 3;
	}

	public IntroBanner[] banners;
	private float elapsed;
	public int currentIndex = 0;

	void Start () {
		SceneLoader.RegisterFirstScene("splash");

		int l = banners.Length;
		for (int i = 0; i < l; i++) {
			if (banners[i].gameObject.GetComponent<CanvasGroup>()) {
				banners[i].gameObject.GetComponent<CanvasGroup>().alpha = 0;
				banners[i].gameObject.GetComponent<CanvasGroup>().DOFade(1, 6f).SetEase(Ease.OutExpo);
			}
		}
	}

	void Update () {
		elapsed += Time.deltaTime;
		// Needs at least one banner. The first banner should start active, since only later ones
		// are switched on here.
		if (elapsed >= banners[currentIndex].displayTime) {
			if (currentIndex < banners.Length-1) {
				elapsed = 0;
				banners[currentIndex].gameObject.SetActive(false);
				currentIndex++;
				banners[currentIndex].gameObject.SetActive(true);
			} else {
				Application.LoadLevel("ScreenTest");
			}
		}
	}
}
