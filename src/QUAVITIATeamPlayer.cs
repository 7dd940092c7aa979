/*
 * Backs one player portrait on the team select screen. Each portrait is paired with otherPortrait,
 * and only portraits with teamPlayer 1 or 4 choose the starting pair: they take the first player
 * and hand the second to the partner. Starters come from the stored previous pair, a random draw,
 * a campaign conference lineup, the plain lineup or a shuffled active roster. Assigning
 * CurrentPlayer updates the name label and writes the player and team into the
 * TeamPlayerSelectionManager slot given by teamPlayer (1–2 for team 1, 3–4 for team 2).
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class QUAVITIATeamPlayer : MonoBehaviour
{

	PlayerConfig playerConfig;
	List<BasketPlayer> basketplayers;
	BasketPlayer currentPlayer;
	int playerCount;
	int playerIndex{
		get{
			return currentPlayer.currentIndex;
		}
		set{
		}
	}
	public QUAVITIATeamPlayer otherPortrait;
	public QUAVITIAPlayerDetails details;
	public PlayerRosterContoller controller;
	public int teamPlayer;
	public bool isUsingPreviousPlayer;
	public bool isRandomPlayer;
	Teams selectedTeam;
	public QUAVITIARosterStatList statList;

	public Text txtName;

	public void Awake()
	{
		playerConfig = Resources.Load("Players/Players") as PlayerConfig;
		playerIndex = -1;
	}

	/// <summary>
	/// Loads the team's roster into basketplayers, which GetRandomStarterList filters, and loads
	/// the config again if it is still null.
	/// </summary>
	public void SetPlayerList(Teams teamID, bool isInQuarterScreen)
	{
		if (playerConfig == null){
			Debug.Log("player config is null.fuck that shit!!");
			playerConfig = Resources.Load("Players/Players") as PlayerConfig;
		}

		basketplayers = playerConfig.GetPlayersOfTeam (teamID);
		playerCount = basketplayers.Count;
		SetStarterPlayer( teamID , isInQuarterScreen, isRandomPlayer);

	}

	public void SetStarterPlayer (Teams teamID , bool isInQuarterScreen, bool isRandom){
		// Portraits 1 and 4 assign both themselves and their partner, so the other portraits
		// return here and wait to be assigned.
		if ( teamPlayer != 1 && teamPlayer != 4){
			return;
		}

		List<BasketPlayer> players;
		
		// Reuses the pair stored for the side whose Team1 matches teamID; any other teamID takes
		// Team2's pair.
		if ( isInQuarterScreen || isUsingPreviousPlayer){
			Debug.Log("using previous players");
			players = new List<BasketPlayer>();
			var currentTeams = TeamPlayerSelectionManager.Instance;
			if ( currentTeams.Team1.TeamID == teamID){
				players.Add(currentTeams.Team1Player1);
				players.Add(currentTeams.Team1Player2);
			}else{
				players.Add(currentTeams.Team2Player1);
				players.Add(currentTeams.Team2Player2);
			}

			// A random draw replaces the reused pair.
			if ( isRandom){
				players = GetRandomStarterList();
				Debug.Log("random players");
			}
		}else{
			var isFirstPlayer = teamPlayer == 1;
			List<BasketPlayer> starters = null;
			if ( ScreenManagerSingleton.Instance.isOnCampaignMode){
				var confData = CampaignManager.instance.GetCurrentConferenceData();
				if (confData != null){
					// A null confData leaves starters null, which falls through to the shuffled
					// active roster.
					starters = playerConfig.GetLineupInConference(teamID,confData.conference,isFirstPlayer);
				}
			}else{
				starters = playerConfig.GetLineup(teamID,isFirstPlayer);
			}

			if (starters != null){
				players = starters;
			}else{
				Debug.Log("use default players");
				var allplayers = playerConfig.GetActivePlayersOfTeam(teamID,null);
				allplayers.Shuffle();
				players = allplayers;
			}
		}

		// players needs at least two entries: index 0 goes to this portrait and index 1 to
		// otherPortrait.
		Debug.Log("starter list 0 "+players[0].firstName);
		Debug.Log("starter list 1 "+players[1].firstName);
		SetupPlayer(teamID,players[0]);
		otherPortrait.SetupPlayer(teamID,players[1]);

	}

	public void SetupPlayer(Teams teamID, BasketPlayer player)
	{
		selectedTeam = teamID;
		CurrentPlayer = player;
	}

	/// <summary>
	/// Candidates are roster players that are not locked by default, are active in the current
	/// campaign conference when there is one, and are neither of the two players on screen. For
	/// example, a 6-player roster with one locked player leaves 3 candidates.
	/// </summary>
	List<BasketPlayer> GetRandomStarterList()
	{
		List<BasketPlayer> templist = new List<BasketPlayer>();
		for (int i = 0; i < basketplayers.Count; i++) {
			var player = basketplayers[i];
			if ( player.isLockedByDefault)
				continue;
			if ( ScreenManagerSingleton.Instance.isOnCampaignMode){
				var confData = CampaignManager.instance.GetCurrentConferenceData();
				if ( confData != null){
					if ( !playerConfig.IsActiveConference(confData.conference,player.activeConferences)){
						continue;
					}
				}
			}
			if ( otherPortrait.CurrentPlayer.currentIndex == player.currentIndex)
				continue;

			if ( player.currentIndex == CurrentPlayer.currentIndex)
				continue;
			templist.Add (player);
		}

		var newStarterList = new List<BasketPlayer>();
		// With fewer than two other players there is no new pair to draw, so the pair on screen
		// stays; the loop below needs two entries to end.
		if (templist.Count < 2)
			return new List<BasketPlayer> { CurrentPlayer, otherPortrait.CurrentPlayer };
		var starter1Index = UnityEngine.Random.Range(0,templist.Count);
		var starter2Index = UnityEngine.Random.Range(0,templist.Count);

		// Range(0, n) draws from 0 to n-1; the second draw repeats until it differs.
		while (starter1Index == starter2Index){
			starter2Index = UnityEngine.Random.Range(0,templist.Count);
		}

		var starter1 = templist[starter1Index];
		var starter2 = templist[starter2Index];
		newStarterList.Add(starter1);
		newStarterList.Add(starter2);
		return newStarterList;
	}

	public int FindPlayerIndex(List<BasketPlayer> basketplayers , BasketPlayer player)
	{
		// Matches on currentIndex rather than by reference; per List.FindIndex, the result is -1
		// when no player matches.
		return basketplayers.FindIndex((p) => p.currentIndex == player.currentIndex);
	}

	public void ChangePlayer(){
	}

	/// <summary>
	/// With no player, every field shows a dash; the clutch field is filled with the jersey number
	/// for selectedTeam.
	/// </summary>
	public void SetDetails(){

		if (currentPlayer != null ){
			details.name.text = currentPlayer.firstName +" "+currentPlayer.lastName;
			details.speed.text = currentPlayer.speed.ToString();
			details.threePt.text = currentPlayer.threePoints.ToString();
			details.dunk.text = currentPlayer.dunk.ToString();
			details.pass.text = currentPlayer.pass.ToString();
			details.drible.text = currentPlayer.dribble.ToString();
			details.steal.text = currentPlayer.steal.ToString();
			details.block.text = currentPlayer.block.ToString();
			details.clutch.text = currentPlayer.getTeamPlayerData(selectedTeam).jerseyNumber.ToString();
		}else{
			details.name.text = "-";
			details.speed.text = "-";
			details.threePt.text = "-";
			details.dunk.text = "-";
			details.pass.text = "-";
			details.drible.text = "-";
			details.steal.text = "-";
			details.block.text = "-";
			details.clutch.text = "-";
		}
	}

	public void SetPortrait()
	{
	}
		
	/// <summary>
	/// The setter stores currentPlayer first because SetName and SetTeamPlayer read it; SetName
	/// dereferences it whenever txtName is set.
	/// </summary>
	public BasketPlayer CurrentPlayer {
		get {
			return currentPlayer;
		}
		set {
			currentPlayer = value;
			SetName();
			SetTeamPlayer();

			SetPortrait();
		}
	}

	/// <summary>
	/// selectedTeam is set before SetPlayerList so that the later SetTeamPlayer call writes the new
	/// team.
	/// </summary>
	public void TeamChanged(Teams teamID, bool isInQuarterScreen = false, bool isSameTeam = false)
	{
		selectedTeam = teamID;
		SetPlayerList (teamID, isInQuarterScreen);
	}

	public int GetPlayerIndex()
	{
		return playerIndex;
	}

	public List<BasketPlayer> GetStarters(Teams teams)
	{
		return playerConfig.GetStarters(teams);
	}


	/// <summary>
	/// teamPlayer 1 and 2 fill team 1's slots and 3 and 4 fill team 2's; each case also resets that
	/// side's team from TeamConfig.instance for selectedTeam. Any other value changes nothing.
	/// </summary>
	public void SetTeamPlayer(){
		switch (teamPlayer){
			case 1: TeamPlayerSelectionManager.Instance.Team1 = TeamConfig.instance.GetTeam(selectedTeam);
					SetTeam1Player1(); break;
			case 2: TeamPlayerSelectionManager.Instance.Team1 = TeamConfig.instance.GetTeam(selectedTeam);
					SetTeam1Player2(); break;
			case 3: TeamPlayerSelectionManager.Instance.Team2 = TeamConfig.instance.GetTeam(selectedTeam);
					SetTeam2Player1(); break;
			case 4: TeamPlayerSelectionManager.Instance.Team2 = TeamConfig.instance.GetTeam(selectedTeam);
					SetTeam2Player2(); break;
		}
	}

	public void SetTeam1Player1(){TeamPlayerSelectionManager.Instance.Team1Player1 = currentPlayer;}
	public void SetTeam1Player2(){TeamPlayerSelectionManager.Instance.Team1Player2 = currentPlayer;}
	public void SetTeam2Player1(){TeamPlayerSelectionManager.Instance.Team2Player1 = currentPlayer;}
	public void SetTeam2Player2(){TeamPlayerSelectionManager.Instance.Team2Player2 = currentPlayer;}

	/// <summary>
	/// Portraits 1 and 2 read team A stats and all others team B; with no player or no tracker,
	/// statList receives null.
	/// </summary>
	public void UpdateStats(){
		TeamStatsTracker team;
		if ( teamPlayer == 1 || teamPlayer == 2){
			team = BSGameManager.teamAStats;
		}else{
			team = BSGameManager.teamBStats;
		}

		PlayerStatsTracker pstats = null;
		if ( currentPlayer != null && team != null ){
			pstats = team.GetPlayerStats(currentPlayer.currentIndex);
		}

		if ( statList != null)
			statList.UpdateStat(pstats);
	}

	void SetName(){
		if ( txtName != null){
			txtName.text = currentPlayer.firstName +"\n"+currentPlayer.lastName;
		}
	}

	/// <summary>
	/// In campaign mode the team 2 portraits (3 and 4) hide the roster instead of opening it.
	/// Otherwise both portraits of the pair stop reusing the stored pair before the roster opens.
	/// </summary>
	public void Clicked(){
		if ( ScreenManagerSingleton.Instance.isOnCampaignMode && teamPlayer >= 3){
			controller.HidePlayerRoster();
			return;
		}
		Debug.Log(transform.parent.name);
		isUsingPreviousPlayer = false;
		otherPortrait.isUsingPreviousPlayer = false;
		controller.IntantiatePlayerRosters(this, selectedTeam);
	}
}
