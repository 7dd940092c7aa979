/*
 * Holds the current screen and game-mode flags on one lazily created GameObject that is kept
 * across scene loads.
 */
using UnityEngine;

public class ScreenManagerSingleton : MonoBehaviour
{
	public enum ScreenState
	{
		TitleScreen,
		VersusScreen,
		EliminationScreen,
		PlayOffs
	}

	public ScreenState screenState{ get; set; }
	public bool isOnCampaignMode{ get; set; }
	public bool isOnPlaySingleGame{ get; set;}
	public bool isOnCreateMyPlayer{ get; set; }

	public bool isLoadLastTeamAndPlayer{ get; set;}

	private static ScreenManagerSingleton instance;

	/// <summary>
	/// The first access creates the object, marks it DontDestroyOnLoad and calls Init. Later
	/// accesses return that same instance.
	/// </summary>
	public static ScreenManagerSingleton Instance {
		get {
			if (instance == null) {
				GameObject singletonObject = new GameObject ("ScreenManagerSingleton");
				instance = singletonObject.AddComponent <ScreenManagerSingleton> ();
				GameObject.DontDestroyOnLoad(singletonObject);

				instance.Init();

			}

			return instance;
		}
	}

	/// <summary>
	/// Init sets the versus screen in single-game mode. It leaves isOnCreateMyPlayer and
	/// isLoadLastTeamAndPlayer at the bool default of false.
	/// </summary>
	public void Init(){
		screenState = ScreenState.VersusScreen;
		isOnCampaignMode = false;
		isOnPlaySingleGame = true;


	}
}
