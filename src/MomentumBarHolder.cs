/*
 * At Start, takes the two momentum sliders from MomentumBarManager, records their on-screen
 * anchored positions plus off-screen ones, and sets their values from the manager's current
 * momentum. Awake stores this object as the static instance.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MomentumBarHolder : MonoBehaviour {

	private static MomentumBarHolder instance;
	
	private Slider playerMomentumBar;
	private Slider enemyMomentumBar;

	private RectTransform playerMomentumBarRect;
	private RectTransform enemyMomentumBarRect;

	private Vector2 pMomentumBarShownPos;
	private Vector2 eMomentumBarShownPos;

	private Vector2 pMomentumBarHiddenPos;
	private Vector2 eMomentumBarHiddenPos;
	
	private float barSpeed = 1; 
	private DG.Tweening.Ease barEaseShow = DG.Tweening.Ease.OutBack; 
	private DG.Tweening.Ease barEaseHide = DG.Tweening.Ease.InBack;
	
	void Awake () {
		instance = this;
	}

	void Start () {
		playerMomentumBar = MomentumBarManager.momentumPlayerBar;
		enemyMomentumBar = MomentumBarManager.momentumEnemyBar;

		playerMomentumBarRect = playerMomentumBar.GetComponent<RectTransform>();
		enemyMomentumBarRect = enemyMomentumBar.GetComponent<RectTransform>();

		pMomentumBarShownPos = playerMomentumBarRect.anchoredPosition;
		eMomentumBarShownPos = enemyMomentumBarRect.anchoredPosition;

		// Hidden positions keep each bar's y and move its x to -50 for the player bar and +50 for
		// the enemy bar. The speed and ease fields hold the tween settings.
		pMomentumBarHiddenPos = new Vector2( -50f, playerMomentumBarRect.anchoredPosition.y );
		eMomentumBarHiddenPos = new Vector2( 50f, enemyMomentumBarRect.anchoredPosition.y );

		playerMomentumBar.value = MomentumBarManager.MomentumPlayerSide;
		enemyMomentumBar.value = MomentumBarManager.MomentumEnemySide;
	}
	
}
