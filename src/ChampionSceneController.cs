/*
 * Runs the championship celebration scene. Setup stores a cup, difficulty and team in static
 * fields before the scene loads, and Awake copies them into the inspector fields only in campaign
 * mode, then shows the matching trophy. In campaign mode the first Click grants the reward. Each
 * later Click checks whether the three regular cups are all won at a difficulty whose Grand Slam
 * trophy is still missing; if so it reloads this scene as that Grand Slam win, otherwise it
 * returns to the menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChampionSceneController : MonoBehaviour {

	public int currentDifficulty = 1;
	public CupType currentCupType;	
	public Teams currentTeam;	
	public TextFx.TextFxNative textFx;
	public List<Trophy> trophies;
	private bool willGrandSlam = false;
	private int grandSlamDifficulty = 0;
	private bool isAlreadyClicked = false;
	private bool isRewarded = false;

	[System.Serializable]
	public class Trophy{
		public CupType cupType;
		public List<GameObject> trophiesInstances;
	}

	/// <summary>
	/// These are static so they survive the scene load. If Setup was not called, Awake copies
	/// difficulty 1 and the enum defaults.
	/// </summary>
	static int difficulty = 1;
	static CupType cupType;
	static Teams team;
    public static void Setup (CupType _cupType, int _difficulty, Teams _team)
	{
		cupType = _cupType;
		difficulty = _difficulty;
		team = _team;
	}

	void Awake(){
		if (ScreenManagerSingleton.Instance.isOnCampaignMode) {
			currentCupType = cupType;
			currentDifficulty = difficulty;
			currentTeam = team;
		}
		// The text names the cup whose trophy is shown.
		textFx.SetText ("YOU ARE THE " + currentCupType.ToString ().Replace ("_", " "));
		ShowTrophy (currentCupType, currentDifficulty);
		CloudOnce.Achievements.Campaigning.Unlock();
	}

	public void Click(){
		// Outside campaign mode the click only returns to the menu: no trophy, no reward.
		if (!ScreenManagerSingleton.Instance.isOnCampaignMode) {
			SceneLoader.LoadScene ("ScreenTest");
			return;
		}
		
		// Runs on every campaign click. The reward is guarded by isRewarded, so it is granted once
		// per scene instance.
		UserModel.instance.unlockedTrophies.UnlockTrophy (currentTeam, currentCupType, currentDifficulty);
		if (!isRewarded) {
			UserModel.instance.RewardGoal (currentTeam, currentCupType, currentDifficulty);
			isRewarded = true;
		} else {
			// Reset first so that a result from an earlier click cannot carry over.
			willGrandSlam = false;
			grandSlamDifficulty = 0;

			// The checks run from difficulty 4 down to 1, and each can overwrite the result, so
			// the lowest qualifying difficulty wins. Example: all three cups won at 2 and 3, with
			// no Grand Slam at either, ends with grandSlamDifficulty 2.
			if (!UserModel.instance.unlockedTrophies.IsUnlockedTrophy (currentTeam, CupType.GRANDSLAM_CUP, 4)) {
				if (UserModel.instance.unlockedTrophies.IsUnlockedTrophy (currentTeam, CupType.ALLFILIPINO_CUP, 4)
					&& UserModel.instance.unlockedTrophies.IsUnlockedTrophy (currentTeam, CupType.GOVERNORS_CUP, 4)
					&& UserModel.instance.unlockedTrophies.IsUnlockedTrophy (currentTeam, CupType.COMMISSIONERS_CUP, 4)) {
					willGrandSlam = true;
					grandSlamDifficulty = 4;
				}
			}

			if (!UserModel.instance.unlockedTrophies.IsUnlockedTrophy (currentTeam, CupType.GRANDSLAM_CUP, 3)) {
				if (UserModel.instance.unlockedTrophies.IsUnlockedTrophy (currentTeam, CupType.ALLFILIPINO_CUP, 3)
					&& UserModel.instance.unlockedTrophies.IsUnlockedTrophy (currentTeam, CupType.GOVERNORS_CUP, 3)
					&& UserModel.instance.unlockedTrophies.IsUnlockedTrophy (currentTeam, CupType.COMMISSIONERS_CUP, 3)) {
					willGrandSlam = true;
					grandSlamDifficulty = 3;
				}
			}

			if (!UserModel.instance.unlockedTrophies.IsUnlockedTrophy (currentTeam, CupType.GRANDSLAM_CUP, 2)) {
				if (UserModel.instance.unlockedTrophies.IsUnlockedTrophy (currentTeam, CupType.ALLFILIPINO_CUP, 2)
					&& UserModel.instance.unlockedTrophies.IsUnlockedTrophy (currentTeam, CupType.GOVERNORS_CUP, 2)
					&& UserModel.instance.unlockedTrophies.IsUnlockedTrophy (currentTeam, CupType.COMMISSIONERS_CUP, 2)) {
					willGrandSlam = true;
					grandSlamDifficulty = 2;
				}
			}
			if (!UserModel.instance.unlockedTrophies.IsUnlockedTrophy (currentTeam, CupType.GRANDSLAM_CUP, 1)) {
				if (UserModel.instance.unlockedTrophies.IsUnlockedTrophy (currentTeam, CupType.ALLFILIPINO_CUP, 1)
					&& UserModel.instance.unlockedTrophies.IsUnlockedTrophy (currentTeam, CupType.GOVERNORS_CUP, 1)
					&& UserModel.instance.unlockedTrophies.IsUnlockedTrophy (currentTeam, CupType.COMMISSIONERS_CUP, 1)) {
					willGrandSlam = true;
					grandSlamDifficulty = 1;
				}
			}	
			
			SceneLoader.showAd = false;
			SceneLoader.tapToStart = false;
			if(willGrandSlam){
				// Setup passes the Grand Slam cup to the next instance of this scene, which reads
				// it in Awake.
				Setup(CupType.GRANDSLAM_CUP, grandSlamDifficulty, currentTeam);
                UnityEngine.SceneManagement.SceneManager.LoadScene ("Championship_scene");
			}else{
				SceneLoader.LoadScene ("ScreenTest");
			}
		}
	}

	/// <summary>
	/// Activates only the element at index difficulty-1 of the entry whose cupType matches, and
	/// deactivates all others. For example, difficulty 3 shows element 2. A difficulty outside the
	/// list leaves everything hidden.
	/// </summary>
	void ShowTrophy(CupType _cupType, int _difficulty){
		for (int i=0, iMax=trophies.Count; i<iMax; i++) {
			Trophy _trophy = trophies [i];
			for (int j=0, jMax=_trophy.trophiesInstances.Count; j<jMax; j++) {
				if (_trophy.cupType == _cupType && _difficulty-1 == j) {
					_trophy.trophiesInstances [j].SetActive (true);
				} else {
					_trophy.trophiesInstances [j].SetActive (false);
				}
			}
		}
	}
}
