/*
 * Rebuilds a layout panel's children. Awake removes whatever is there and adds one rating bar from
 * the prefab, and LoadPlayer clears the panel.
 */
using UnityEngine;

public class RatingDisplayPanel : MonoBehaviour {

	public GameObject RatingBarPrefab;

	public GameObject layoutGroupPanel;
	 
	void Awake () {
		ClearLayoutGroupPanel();

		CreateRatingBar("ASD", 1f);
	}

	public void LoadPlayer (BasketPlayer player) {
		ClearLayoutGroupPanel();
	}

	private void CreateRatingBar (string text, float value) {
		GameObject ratingBar = Instantiate(RatingBarPrefab);
		ratingBar.transform.SetParent( layoutGroupPanel.transform );
		ratingBar.transform.localScale = Vector3.one;
		ratingBar.transform.localPosition = Vector3.zero;

		RatingBarPanel script = ratingBar.GetComponent<RatingBarPanel>();
		script.LoadRating(text, value);
	}

	private void ClearLayoutGroupPanel() {
		int l = layoutGroupPanel.transform.childCount; 
		// Children are destroyed from the last index down. Destroy takes effect at frame end, so
		// the count read before the loop stays valid.
		for (int i = l - 1; i >= 0 ; i--) {
			Destroy( layoutGroupPanel.transform.GetChild(i).gameObject );
		}
	}

}
