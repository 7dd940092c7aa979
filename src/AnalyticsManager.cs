/*
 * Sends GameAnalytics design events for app start, ad scrolls, team and player picks, purchases
 * and other player choices. Each method joins a fixed prefix and its arguments with colons into
 * one event id. ScrollComplete also logs the id and attaches the display duration as the event
 * value. The instance is created lazily on first access as a persistent object.
 */
using UnityEngine;
using GameAnalyticsSDK;
using TALDEVIO;

public class AnalyticsManager: MonoBehaviour
{
	static GameObject container;
	static AnalyticsManager _instance;
	
	public static AnalyticsManager instance {
		get {
			// The new named object survives scene loads, and Init runs once when it is created.
			if (!_instance) {
				container = new GameObject ();
				container.name = "AnalyticsManager";
				_instance = container.AddComponent (typeof(AnalyticsManager)) as AnalyticsManager;
				DontDestroyOnLoad (container);
				_instance.Init ();
			}
			return _instance;
		}
		set{ _instance = value; }
	}
	
	void Init ()
	{
	}

	#region GAMEPLAY

	public void GetDeviceModel()
	{
		string tag = "StartUp:Devices:"+SystemInfo.deviceModel;
		GameAnalytics.NewDesignEvent (tag);
	}

	public void ScrollComplete(string adID, string location, float duration){
		// For example, location "Menu" and ad "A1" give "AdScroll:Menu:A1".
		string tag = "AdScroll:"+location+":"+adID;
		BSDebugger.Log (tag);
		GameAnalytics.NewDesignEvent (tag, duration);
	}

	public void TeamSelect(string team1Player1, string team1Player2, string team2Player1, string team2Player2){

		// One event is sent per slot, four in all, so each slot's choice is counted separately.
		string tag = "PlayerSelect:" + "team1player1:" + team1Player1;
		GameAnalytics.NewDesignEvent (tag);
		tag = "PlayerSelect:" + "team1player2:" + team1Player2;
		GameAnalytics.NewDesignEvent (tag);
		tag = "PlayerSelect:" + "team2player1:" + team2Player1;
		GameAnalytics.NewDesignEvent (tag);
		tag = "PlayerSelect:" + "team2player2:" + team2Player2;
		GameAnalytics.NewDesignEvent (tag);
	}

	public void SingleTeamSelect(Teams myTeam, Teams opponentTeam){
		string tag = "SingleTeamSelect:" + myTeam.ToString() + ":" + opponentTeam.ToString();
		GameAnalytics.NewDesignEvent (tag);
		GameAnalytics.NewDesignEvent ("SinglePlayerTeam:" + myTeam.ToString ());
		GameAnalytics.NewDesignEvent ("SingleOpponentTeam:" + opponentTeam.ToString ());
	}

	public void BuyItem(ScrollableContentInfo item){
		// The platform segment is fixed text, and the item's displayed title text forms the last
		// part.
		string tag = "BuyItem:" + "Android" + ":" + item.title.text;
		GameAnalytics.NewDesignEvent (tag);
	}

	public void CreatePlayer(string Status){
		string tag = "CreatePlayer:" + Status;
		GameAnalytics.NewDesignEvent (tag);
	}

	public void SlotsBuyAttempt(string YesNo){
		string tag = "SlotsBuyAttempt:" + YesNo;
		GameAnalytics.NewDesignEvent (tag);
	}

	public void RatingsTapped(string YesNo){
		string tag = "RatingsTapped:" + YesNo;
		GameAnalytics.NewDesignEvent (tag);
	}

	public void NemesisGame(string Status){
		string tag = "NemesisGame:" + Status;
		GameAnalytics.NewDesignEvent (tag);
	}

	#endregion
}
