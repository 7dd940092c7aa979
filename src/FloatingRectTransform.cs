/*
 * Bobs a UI element five units above and below y = -60. Each instance starts at a random phase, so
 * several items move out of step.
 */
using UnityEngine;

public class FloatingRectTransform : MonoBehaviour {

    float elapsed = 0;
    Vector2 origin;

    void Awake()
    {
        elapsed = Random.value * 100;
        origin = GetComponent<RectTransform>().anchoredPosition;
    }

	// Update is called once per frame
	void Update () {
        elapsed += Time.deltaTime;

        GetComponent<RectTransform>().anchoredPosition = Vector2.up * (-60f + Mathf.Sin(elapsed * 1f) * 5);
    }
}
