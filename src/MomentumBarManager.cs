/*
 * Tracks each team's momentum, shows it on two UI sliders, and turns on a team's electrified mode
 * once momentum reaches the cap. A score by a non-electrified player earns growing streak momentum
 * and clears the other side's streak. A score by an electrified player instead re-checks whether
 * any dunk is still affordable. UseElectrifiedDunk picks a dunk that fits the player's area and
 * momentum, then deducts its cost. All state is static and reached through the instance set in
 * Awake, so Awake must run before any static method is called.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class MomentumBarManager : MonoBehaviour
{

	private static MomentumBarManager instance;

	public static Slider momentumPlayerBar;
	public static Slider momentumEnemyBar;

	[SerializeField] GameObject[] playerMomentumIndicators;
	public static GameObject[] PlayerMomentumIndicators => instance.playerMomentumIndicators;

	[SerializeField] GameObject[] enemyMomentumIndicators;
	public static GameObject[] EnemyMomentumIndicators => instance.enemyMomentumIndicators;

	static int momentumPlayerSide = 0;
	static int momentumEnemySide = 0;
	static int maxMomentum = 60;

	public static int MomentumPlayerSide
	{
		get
		{
			// Reads clamp the stored value to the cap and write it back, so a stored 70 becomes
			// 60.
			momentumPlayerSide = (momentumPlayerSide >= maxMomentum) ? maxMomentum : momentumPlayerSide;
			return momentumPlayerSide;
		}
		set
		{
			momentumPlayerSide = value;
		}
	}

	public static int MomentumEnemySide
	{
		get
		{
			momentumEnemySide = (momentumEnemySide >= maxMomentum) ? maxMomentum : momentumEnemySide;
			return momentumEnemySide;
		}
		set
		{
			momentumEnemySide = value;
		}
	}

	public static bool isPlayerElectrifiedMode = false;
	public static bool isEnemyElectrifiedMode = false;
	/// <summary>
	/// Streak bonuses for consecutive scores. Three scores in a row add 10, then 20, then 30,
	/// giving 60, which reaches the cap and turns electrified mode on.
	/// </summary>
	public static int playerAdditionalMomentum = 0;
	public static int enemyAdditionalMomentum = 0;

	public BSGameManager gameManager;

	List<ElectrifiedDunk> electrifiedDunks;

	void Awake()
	{
		instance = this;

		electrifiedDunks = new List<ElectrifiedDunk>();

		// The order of entries matters, because GetElectrifiedDunk keeps the last match. For
		// example, a player in MidRange with 60 momentum gets the third entry, which costs 20.
		electrifiedDunks.Add(new ElectrifiedDunk().Initialize(new PlayerArea[] { PlayerArea.CloseRangeForElectrifiedDunk }, scoreModifier: 3, momentumCost: 60));
		electrifiedDunks.Add(new ElectrifiedDunk().Initialize(new PlayerArea[] { PlayerArea.ThreePointLane }, scoreModifier: 3, momentumCost: 30));
		electrifiedDunks.Add(new ElectrifiedDunk().Initialize(new PlayerArea[] { PlayerArea.MidRange, PlayerArea.CloseRange }, scoreModifier: 2, momentumCost: 20));

		// The scene must contain objects with these exact names, each carrying a Slider.
		momentumPlayerBar = GameObject.Find("PlayerMomentumBar").GetComponent<Slider>();
		momentumEnemyBar = GameObject.Find("EnemyMomentumBar").GetComponent<Slider>();

	}

	void Start()
	{
		// Child 0 of each slider must hold an Image. When the electrify setting index is 1, both
		// bars are drawn at half alpha.
		Image playerMomentumImageBar = momentumPlayerBar.GetComponent<RectTransform>().GetChild(0).GetComponent<Image>();
		Image enemyMomentumImageBar = momentumEnemyBar.GetComponent<RectTransform>().GetChild(0).GetComponent<Image>();

		if (BSGameplaySettings.electrifyOnOff_index == 1)
		{
			playerMomentumImageBar.color = new Color(playerMomentumImageBar.color.r, playerMomentumImageBar.color.g, playerMomentumImageBar.color.b, 0.5f);
			enemyMomentumImageBar.color = new Color(enemyMomentumImageBar.color.r, enemyMomentumImageBar.color.g, enemyMomentumImageBar.color.b, 0.5f);
		}
	}

	void UpdateNewMomentum(int additionalMomentum = 0, PlayerController player = null)
	{
		// With this debug switch on, momentum never changes.
		if (BSDebugger.debugSetings.offElectrify)
		{
			return;
		}

		// A null player leaves everything unchanged.
		if (player != null)
		{
			if (gameManager.IsUser(player))
			{
				MomentumPlayerSide += additionalMomentum;
				if (MomentumPlayerSide >= maxMomentum)
					isPlayerElectrifiedMode = true;

				// Animates the slider over one second, linearly, to the clamped value.
				DOTween.To(() => momentumPlayerBar.value, x => momentumPlayerBar.value = x, MomentumPlayerSide, 1)
					   .SetEase(Ease.Linear);
			}
			else
			{
				MomentumEnemySide += additionalMomentum;
				if (MomentumEnemySide >= maxMomentum)
					isEnemyElectrifiedMode = true;

				DOTween.To(() => momentumEnemyBar.value, x => momentumEnemyBar.value = x, MomentumEnemySide, 1)
					   .SetEase(Ease.Linear);
			}

		}
	}

	public static void EarnPlayerMomentum(PlayerController player)
	{
		playerAdditionalMomentum += 10;
		// Scoring breaks the opponent's streak, so their next bonus starts again at 10.
		enemyAdditionalMomentum = 0;

		instance.UpdateNewMomentum(playerAdditionalMomentum, player);
	}

	public static void EarnEnemyMomentum(PlayerController player)
	{
		enemyAdditionalMomentum += 10;
		playerAdditionalMomentum = 0;

		instance.UpdateNewMomentum(enemyAdditionalMomentum, player);
	}

	public static void ResetAll()
	{

		MomentumPlayerSide = 0;
		if (momentumPlayerBar != null)
			momentumPlayerBar.value = 0;
		playerAdditionalMomentum = 0;

		MomentumEnemySide = 0;
		if (momentumEnemyBar != null)
			momentumEnemyBar.value = 0;
		enemyAdditionalMomentum = 0;

		isPlayerElectrifiedMode = false;
		isEnemyElectrifiedMode = false;
	}

	public static void OnBasketScored(PlayerController player)
	{
		// An electrified scorer earns no momentum; it only re-checks whether the team stays
		// electrified.
		if (player.IsElectrified())
			instance.EvaluateRemainingElectrify(player);
		else
			instance.EarnMomentum(player);	
	}

	public static bool IsTeamElectrified(PlayerController player)
	{
		return player.isUserTeam ? isPlayerElectrifiedMode : isEnemyElectrifiedMode;
	}

	public static bool CanUseElectrifiedDunk(PlayerController player)
	{
		if (IsTeamElectrified(player))
		{
			// Both the player's area and the team's momentum must fit at least one dunk.
			int currentMomentum = (player.isUserTeam) ? MomentumPlayerSide : MomentumEnemySide;
			for (int i = 0, iMax = instance.electrifiedDunks.Count; i < iMax; i++)
				if (instance.electrifiedDunks[i].CanUse(player.playerArea, currentMomentum))
					return true;
		}

		return false;
	}

	public static ElectrifiedDunk UseElectrifiedDunk(PlayerController player)
	{
		// The default struct has isActive false. If the team is not electrified or no dunk fits,
		// the caller gets this value and nothing is deducted.
		ElectrifiedDunk electrifiedDunk = new ElectrifiedDunk();
		if (IsTeamElectrified(player))
		{
			electrifiedDunk = instance.GetElectrifiedDunk(player);
			if (electrifiedDunk.isActive) instance.ConsumeMomentum(player, electrifiedDunk.momentumCost);
		}
		return electrifiedDunk;
	}

	void EarnMomentum(PlayerController player)
	{
		if (player.isUserTeam)
			EarnPlayerMomentum(player);
		else
			EarnEnemyMomentum(player);
	}

	void EvaluateRemainingElectrify(PlayerController player)
	{
		if (player.isUserTeam)
		{
			// Electrified mode stays on only while some dunk is still affordable. For example, 60
			// minus a cost of 30 leaves 30 and keeps it on, while 60 minus 60 leaves 0 and turns
			// it off.
			isPlayerElectrifiedMode = instance.CanAffordElectrifiedDunk(player);
			player.basketController.EnableLightning(isPlayerElectrifiedMode);

			// Shows the dunk icon only on the scoring side and hides the other side's icon.
			BallController.Instance.dunkImage.SetActive(player.CanUseElectrifiedDunk());
			BallController.Instance.dunkImageEnemy.SetActive(false);
		}
		else
		{
			isEnemyElectrifiedMode = instance.CanAffordElectrifiedDunk(player);
			player.basketController.EnableLightning(isEnemyElectrifiedMode);

			BallController.Instance.dunkImageEnemy.SetActive(player.CanUseElectrifiedDunk());
			BallController.Instance.dunkImage.SetActive(false);
		}
	}

	bool CanAffordElectrifiedDunk(PlayerController player)
	{
		if (IsTeamElectrified(player))
		{
			int currentMomentum = (player.isUserTeam) ? MomentumPlayerSide : MomentumEnemySide;
			for (int i = 0, iMax = instance.electrifiedDunks.Count; i < iMax; i++)
				if (instance.electrifiedDunks[i].CanAfford(currentMomentum))
					return true;
		}

		return false;
	}

	void ConsumeMomentum(PlayerController player, int cost)
	{
		if (player.isUserTeam)
		{
			MomentumPlayerSide -= cost;
			// Unlike earning, spending sets the slider at once without a tween.
			momentumPlayerBar.value = MomentumPlayerSide;
		}
		else
		{
			MomentumEnemySide -= cost;
			momentumEnemyBar.value = MomentumEnemySide;
		}
	}

	ElectrifiedDunk GetElectrifiedDunk(PlayerController player)
	{
		ElectrifiedDunk electrifiedDunk = new ElectrifiedDunk();
		int currentMomentum = (player.isUserTeam) ? MomentumPlayerSide : MomentumEnemySide;
		// Later matches overwrite earlier ones, so the last fitting entry in the list wins.
		for (int i = 0, iMax = electrifiedDunks.Count; i<iMax; i++)
			if (instance.electrifiedDunks[i].CanUse(player.playerArea, currentMomentum))
				electrifiedDunk = instance.electrifiedDunks[i];

		return electrifiedDunk;
	}
}
