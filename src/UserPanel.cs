/*
 * Shows the player's coin and gem totals and briefly pops the panel up when either is earned. A
 * lazily found static instance backs Show and Hide. Awake subscribes to the user model's change
 * and earn events, and OnDestroy removes them and clears the instance. The shouldHide flag decides
 * whether a display started by an earn closes again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System;

public class UserPanel : MonoBehaviour {
	private static UserPanel _instance;

	public GameObject mainPanel;
	public GameObject currencyPanel;
	public Text coinText;
	public Text gemText;
	int coinValue;
	int gemValue;

	public RectTransform coinShine;
	public RectTransform gemShine;
	public GameObject coinIcon;
	public GameObject gemIcon;

	float coinEndTime;
	float gemEndTime;

	Vector3 sourcePosition;
	bool shouldHide = true;

	float coinScale = 1f;
	float gemScale = 1f;

	/// <summary>
	/// Searches the scene on first use and again after the instance is destroyed. When no panel
	/// exists it logs a message and returns null.
	/// </summary>
	public static UserPanel Instance () {
		if ( !_instance )
		{
			_instance = FindObjectOfType<UserPanel>();
			if (!_instance)
			{
				BSDebugger.Log ("There needs to be one active UserPanel script on a GameObject in your scene.");
			}
		}
		return _instance;
	}

	public static bool Show () {
		if (Instance() != null) {
			Instance().shouldHide = false;
			Instance().Display();
			return true;
		}
		return false;
	}

	public static bool Hide () {
		if (Instance() != null) {
			Instance().Remove();
			return true;
		}
		return false;
	}

	void Awake () {
		UserModel.instance.coins.OnValueChanged += OnUpdateCoin;
		UserModel.instance.gems.OnValueChanged += OnUpdateGem;

		UserModel.instance.coins.OnValueEarned += OnEarnCoin;
		UserModel.instance.gems.OnValueEarned += OnEarnGem;

		// Fills both texts now rather than waiting for a change event.
		OnUpdateCoin();
		OnUpdateGem();

		sourcePosition = mainPanel.transform.position;
	}

	public void Display () {
		shouldHide = false;
		QuickDisplay();
	}

	public void QuickDisplay () {
		if (!mainPanel.activeSelf) mainPanel.SetActive(true);
	}

	public void Remove () {
		shouldHide = true;
		if (mainPanel != null) {
			mainPanel.SetActive(false);
		}
	}

	void OnDestroy () {
		UserModel.instance.coins.OnValueChanged -= OnUpdateCoin;
		UserModel.instance.gems.OnValueChanged -= OnUpdateGem;
		UserModel.instance.coins.OnValueEarned -= OnEarnCoin;
		UserModel.instance.gems.OnValueEarned -= OnEarnGem;

		_instance = null;
	}

	private void OnEarnCoin (int earn) {
		coinEndTime = Time.time + 2;
		QuickDisplay();

		StartCoroutine( CheckIfWillHide() );
	}

	private void OnEarnGem (int earn) {
		gemEndTime = Time.time + 2;
		QuickDisplay();

		StartCoroutine( CheckIfWillHide() );
	}

	/// <summary>
	/// An earn shows the panel for three seconds. If Show was called in the meantime, shouldHide is
	/// false and the panel stays open. Each earn starts its own wait.
	/// </summary>
	IEnumerator CheckIfWillHide () {
		yield return new WaitForSeconds(3);
		if (shouldHide) { 
			Remove();
		}
	}

	public void SourcePosition (ArrowPopup arrow) {
		Vector3 newPos = arrow.transform.position;
		sourcePosition.x = newPos.x;
		// Only x and y are taken, and z keeps the panel's value.
		sourcePosition.y = newPos.y;
	}

	void SpawnIcons ( GameObject icon, int amount, bool isGems = false ) {
		// Example: amount 50000 gives 0.5, so 10 + 10 = 20 icons at scale 0.75. Each icon flies on
		// a curve through a random point 50 units from the source offset by (-50, -50). The first
		// flight lasts 0.5 s and the last nearly 2 s.
		float amountFloat = amount / 100000f;
		float iconScale = 0.5f + (amountFloat * 0.5f);
		int limit =  10 + (int) (20f * amountFloat) ; 
		for (int i = 0, l = limit; i < l; i ++ ) {
			var go = Instantiate( icon, mainPanel.transform );
			go.transform.position = sourcePosition;
			go.transform.localScale = Vector3.one * iconScale;

			Vector3[] path = new Vector3[ 3 ] {
				go.transform.position, 
				sourcePosition + ( new Vector3(-50, -50, 0) ) + (UnityEngine.Random.insideUnitSphere.normalized ) * 50,
				icon.transform.position
			};
			GoSpline goSpline = new GoSpline(path);
			float time = 0.5f + ( (float) i / l ) * 1.5f;
			Go.to( go.transform, time, new TweenConfig().positionPath( goSpline, false ).setEaseType(EaseType.SineIn)).setOnCompleteHandler( (x) => { 
				if (isGems) {
					gemScale = 2f;
					gemIcon.transform.localScale = Vector3.one * gemScale;
				} else {
					coinScale = 2f;
					coinIcon.transform.localScale = Vector3.one * coinScale;
				}
				Destroy(go);
			} );
		}

		// Later spawns start from the panel again unless SourcePosition is called first.
		sourcePosition = mainPanel.transform.position;
	}

	void Update () {
		// An arriving icon sets the counter icon's scale to 2. It shrinks at 20 per second, back
		// to 1 in 0.05 s.
		if (coinScale > 1f) {
			coinScale -= Time.deltaTime * 20f;
			if (coinScale < 1f) {
				coinScale = 1f;
			}
			coinIcon.transform.localScale = Vector3.one * coinScale;
		}

		if (gemScale > 1f) {
			gemScale -= Time.deltaTime * 20f;
			if (gemScale < 1f) {
				gemScale = 1f;
			}
			gemIcon.transform.localScale = Vector3.one * gemScale;
		}
	}

	void OnUpdateCoin () {
		Debug.Log ("OnUpdateCoin!");
		// The zero placeholders pad to seven digits with group separators, so 1234 shows as
		// 0,001,234. Gems use four, so 56 shows as 0,056.
		coinText.text = string.Format("{0:0,000,000}", UserModel.instance.coins.GetAmount());

	}

	void OnUpdateGem () {
		Debug.Log ("OnUpdateGem!");
		gemText.text = string.Format("{0:0,000}", UserModel.instance.gems.GetAmount());
	}
}
