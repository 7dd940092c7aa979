/*
 * Controls the store screen as a scene singleton: Display opens the panel and the category menu,
 * and Back steps out one level, from items to categories and from categories to closing the store.
 * Opening disables the avatar camera and closing enables it again, and each Back saves the user
 * model. The class also carries test actions for campaign results and gems, and a loading
 * indicator driven by SetMaxLoading, ShowLoading, IncreaseLoading and HideLoading in that order.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using CompleteProject;
public class BSStoreMenu : MonoBehaviour {
	static BSStoreMenu _instance;

	/// <summary>
	/// Finds the instance in the scene on first use and caches it; OnDestroy clears the cache so a
	/// later call searches again. Logs and returns null when no BSStoreMenu is found.
	/// </summary>
	public static BSStoreMenu Instance()
	{
		if (!_instance)
		{
			_instance = FindObjectOfType(typeof(BSStoreMenu))as BSStoreMenu;

			if (!_instance)
				BSDebugger.Log("There needs to be one active BSStoreMenu script on a GameObject in your scene.");
		}
		return _instance;
	}

	void OnDestroy(){
		_instance = null;
	}

	public GameObject storePanel;
	public GameObject logoImageObject;
	public BSStoreCategoryMenu categoryMenu;
	public BSStoreItemMenu itemMenu;
	public GameObject infoPanel;


	/// <summary>
	/// Returns false when no instance exists, so callers can tell the store did not open.
	/// </summary>
	public static bool Show()
	{
		if (Instance() != null) {
			Instance ().Display ();
			return true;
		}

		return false;
	}

	void Awake(){
	}

	public void Display(){
		storePanel.SetActive (true);
		categoryMenu.Load ();
		enabled = true;

		ShakeLogo ();

		AvatarLineup.WillEnableCamera (false);
	}

	public void DisplayBalls(){
		Display ();
		categoryMenu.LoadBalls ();
	}

	void ShakeLogo(){
		RectTransform logoImageRect = logoImageObject.GetComponent<RectTransform>();

		// setIsFrom makes the logo start at anchored position (0, 400) and bounce back to where it
		// sits, over one second.
		Tween logoMove = new Tween (logoImageRect, 1f,
			new TweenConfig ()
			.vector2Prop ("anchoredPosition", new Vector2 (0, 400), false)				
			.setIsFrom ().setEaseType (EaseType.BounceOut));

		Go.addTween (logoMove);
	}

	void Update(){
	}

	/// <summary>
	/// Wipes stored preferences and the user model, then drops the item config and its cache so
	/// Load rebuilds the categories from scratch.
	/// </summary>
	public void Reset(){
		QUAVITIAPref.DeleteEverything ();

		UserModel.instance.Reset ();

		itemMenu.Hide ();
		categoryMenu.Hide ();

		categoryMenu.itemConfig = null;
		ItemConfig.ClearCache ();

		categoryMenu.Load ();

	}

	public void Back(){
		StopAllCoroutines ();
		if (itemMenu.gameObject.activeSelf) {
			itemMenu.Hide ();
			categoryMenu.Load ();

			UserModel.instance.SaveLocal (null);
		} else {
			// Closing the store also empties both content panels and the item config cache.
			storePanel.SetActive (false);
			categoryMenu.Hide ();

			categoryMenu.contentPanel.ClearContents ();
			categoryMenu.contentPanel.ClearCache ();
			itemMenu.contentPanel.ClearContents ();
			itemMenu.contentPanel.ClearCache ();
			ItemConfig.ClearCache ();

			enabled = false;
			UserModel.instance.SaveLocal (null);

			AvatarLineup.WillEnableCamera (true);
		}
	}

	public void TestCampaignChampion(){
		if (ScreenManagerSingleton.Instance.isOnCampaignMode) {
			QUAVITIACampaignController.Instance.playOffs.GetComponent<PlayOffSimulator> ().logic.FinalsDone ();
		}
		
	}

	public void TestCampaignWin(){
		if (ScreenManagerSingleton.Instance.isOnCampaignMode) {
			// The test result is stored as the match result before the test scene loads: 99 to 0
			// here, 0 to 45 in TestCampaignLose.
			MatchInfo matchInfo = new MatchInfo ();
			matchInfo.teamAScore = 99;
			matchInfo.teamBScore = 0;

			CampaignManager.instance.matchInfo = matchInfo;

			SceneLoader.LoadScene ("ScreenTest");
		} else {
			ModalPanel.Show ("NOT CAMPAIGN MODE", null, null, null, null, "OKI", null, null, string.Empty, string.Empty, string.Empty, IconizeButton.None);
		}
		
	}

	public void TestCampaignLose(){
		if (ScreenManagerSingleton.Instance.isOnCampaignMode) {
			MatchInfo matchInfo = new MatchInfo ();
			matchInfo.teamAScore = 0;
			matchInfo.teamBScore = 45;

			CampaignManager.instance.matchInfo = matchInfo;

			SceneLoader.LoadScene ("ScreenTest");
		} else {
			ModalPanel.Show ("NOT CAMPAIGN MODE", null, null, null, null, "OKI", null, null, string.Empty, string.Empty, string.Empty, IconizeButton.None);
		}
        
	}

	public void TestEarnGem(){
		UserModel.instance.gems.Earn (100);

		UserModel.instance.SaveLocal (null);
	}
	/*----------------- Buy through Store Functions -----------------*/
	public void SetMaxLoading(float max){
		maxLoading = max;
		currentLoading = 0f;
	}

	public void ShowLoading(){
		loadingText.gameObject.SetActive (true);

		UpdateLoadingText();
	}

	public void IncreaseLoading(float amount){
		currentLoading += amount;

		UpdateLoadingText ();
	}

	public void HideLoading(){
		loadingText.gameObject.SetActive (false);
	}

	private float maxLoading;
	private float currentLoading;
	public UnityEngine.UI.Text loadingText;

	private void UpdateLoadingText(){
		// For example maxLoading 4 and currentLoading 1 give "Loading\n25" and a scale of 0.25, so
		// the text grows as loading progresses.
		float percentage = currentLoading/maxLoading;
		loadingText.text = "Loading\n" + Mathf.RoundToInt(percentage * 100);

		loadingText.rectTransform.localScale = Vector3.one * percentage;
	}

	public void BuyItemByCode(string shopProductID){
		CompleteProject.Purchaser.Instance.BuyProductID (shopProductID);
	}
}
