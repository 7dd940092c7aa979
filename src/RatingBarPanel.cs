/*
 * Puts a rating's label into its Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class RatingBarPanel : MonoBehaviour {

	public GameObject bar;
	public Text text;

	public void LoadRating (string _text, float value) {
		text.text = _text;
	}

}
