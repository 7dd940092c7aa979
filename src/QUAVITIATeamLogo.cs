/*
 * Drives one side's team picker: a horizontal scroll snap of team logos whose selection feeds two
 * player portraits and the shared selection manager. Init must run first to take the default team
 * from the Teams resource. InitTeamLogo then finds that team in the list it is given, snaps to it,
 * and wires the drag, drag-end and lerp-done callbacks. Dragging hides the portraits and dims the
 * roster. Ending a drag on a new team reloads both portraits' players and stores the pick, and
 * finishing the snap refreshes the roster and plays the team's name sound once per change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class QUAVITIATeamLogo : MonoBehaviour
{
    TeamConfig teamConfig;
    List<BasketballTeam> teams;
    BasketballTeam currentTeam;
    int teamIndex;
    public int teamNumber;

    public QUAVITIATeamLogo otherTeam;
    public QUAVITIATeamPlayer player1;
    public QUAVITIATeamPlayer player2;
    public Teams defaultTeam;
    public bool isStarting;
    public bool isGeneratedRandom;
    public Teams lastTeamSelected;

    public void Init()
    {
        // Only defaultTeam's entry from the resource config is kept here; InitTeamLogo later
        // replaces it with the object of the same id from the list it receives.
        var teamConfig = Resources.Load("Teams/Teams") as TeamConfig;
        currentTeam = teamConfig.GetTeam(defaultTeam);
	    isStarting = true;
    }

    public void InitTeamLogo(List<BasketballTeam> teams)
    {
        this.teams = teams;

		// If currentTeam's id is not in the list, GetIndexByTeam gives 0, so the first team is
		// shown.
		teamIndex = GetIndexByTeam(currentTeam.TeamID);
		currentTeam = teams[teamIndex];

		var scrollSnap = GetComponent<HorizontalScrollSnap>();
		scrollSnap.setScreen(teamIndex+1);
		var player1fade = player1.GetComponent<FadeInFadeOutAnim>();
		var player2fade = player2.GetComponent<FadeInFadeOutAnim>();
		var teamRosterController = GetComponent<TeamRosterController>();
		var otherTeamRosterController = otherTeam.GetComponent<TeamRosterController>();
		
		//selected team logo at the end of scrolling
		scrollSnap.OnDragEndAction = () => {

			// The snapped screen is clamped into 0..Screens-1 before it indexes teams; for
			// example, with 12 screens an index of 12 becomes 11 and -1 becomes 0.
			teamIndex = scrollSnap.getScreenIndex();
			if ( teamIndex >= scrollSnap.Screens){
				teamIndex = scrollSnap.Screens -1;
			}else if ( teamIndex < 0){
				teamIndex = 0;
			}

			// Ending a drag on the team already shown only brings the portraits back and skips the
			// roster reload.
			if (currentTeam == teams[teamIndex]){
				player1fade.Show();
				player2fade.Show();
				return;
			}

			currentTeam = teams[teamIndex];

			// Both portraits reload their players for the new team before SetTeamPlayers copies
			// their CurrentPlayer values into the selection manager.
			player1.TeamChanged(currentTeam.TeamID,false,false);
			player2.TeamChanged(currentTeam.TeamID,false,false);
			SetTeamPlayers();
			otherTeamRosterController.InitTeamRoster();
			player1fade.Show();
			player2fade.Show();
		};
		scrollSnap.OnLerpDoneAction = () => {
			teamRosterController.InitTeamRoster();
			teamRosterController.ChangeAlpha(teamIndex, false);
			Debug.Log("last team "+lastTeamSelected+ " current team "+currentTeam.TeamID);
			// lastTeamSelected stops the name sound from replaying when the snap settles on the
			// same team again.
			if ( lastTeamSelected != currentTeam.TeamID){
				lastTeamSelected = currentTeam.TeamID;
				PlaySound();
			}
		};
		scrollSnap.OnDragAction = () => {
			teamRosterController.ChangeAlpha(0, true);
			player1fade.Hide();
			player2fade.Hide();

		};

		if (isStarting){
			player1.TeamChanged(currentTeam.TeamID, false, false);
			player2.TeamChanged(currentTeam.TeamID, false, false);
			isStarting = false;
		}
		player1.TeamChanged(currentTeam.TeamID, false, true);
		player2.TeamChanged(currentTeam.TeamID, false, true);
        teamRosterController.ChangeAlpha(teamIndex, false);
		SetTeamPlayers();
    }
    
    public void PlaySound()
    {
        string groupName = GetTeamGroupName(currentTeam.TeamID);
        StartCoroutine(PlayMatchup(groupName));
    }
    
    /// <summary>
    /// Maps a team to its MasterAudio sound group name; a team not listed yields an empty string.
    /// </summary>
    public string GetTeamGroupName(Teams team){
        string teamSound = string.Empty;
        switch (team){
            case Teams.Alaska: teamSound = "teamname_alaska"; break;
			case Teams.BarakoBull: teamSound = "teamname_barakobull"; break;
			case Teams.Blackwater: teamSound = "teamname_blackwater"; break;
			case Teams.GlobalPort: teamSound = "teamname_globalport"; break;
			case Teams.Kia: teamSound = "teamname_kia_carnival"; break;
            case Teams.Meralco: teamSound = "teamname_meralco"; break;
            case Teams.NLEX: teamSound = "teamname_NLEX"; break;
			case Teams.Purefoods: teamSound = "teamname_purefoods"; break;
			case Teams.RainOrShine: teamSound = "teamname_rainorshine"; break;
			case Teams.SanMiguel: teamSound = "teamname_sanmiguel"; break;
			case Teams.TalkNText: teamSound = "teamname_tnt"; break;
			case Teams.Ginebra: teamSound = "teamname_ginebra"; break;
            
			case Teams.Gilas1: teamSound = "teamname_gilas"; break;
            case Teams.Gilas2: teamSound = "teamname_gilas2"; break;
            case Teams.Gilas3: teamSound = "teamname_gilas3"; break;
            case Teams.Gilas4: teamSound = "teamname_gilas4"; break;
            case Teams.North2015: teamSound = "teamname_allstarsnorth"; break;
            case Teams.South2015: teamSound = "teamname_allstarssouth"; break;

					case Teams.North2016: teamSound = "teamname_allstarsnorth2016"; break;
					case Teams.South2016: teamSound = "teamname_allstarssouth2016"; break;
        }
        return teamSound;
    }
    
    /// <summary>
    /// Starts the group's sound and waits for it to finish inside this coroutine; PlaySound itself
    /// returns at once.
    /// </summary>
    IEnumerator PlayMatchup(string groupName)
    {
		yield return StartCoroutine(MasterAudio.PlaySoundAndWaitUntilFinished(groupName));
    }
    
    /// <summary>
    /// Linear search for the first team with this id; it returns 0 when none matches.
    /// </summary>
    int GetIndexByTeam(Teams team)
    {
        int index = 0;
        for (var i = 0; i < teams.Count; i++)
        {
            var element = teams[i];
            if (element.TeamID == team)
            {
                index = i;
                break;
            }
        }
        return index;
    }

    public int TeamIndex
    {
        get
        {
            return teamIndex;
        }
    }

    public BasketballTeam CurrentTeam
    {
        get
        {
            return currentTeam;
        }
        set
        {
            currentTeam = value;
        }
    }

    /// <summary>
    /// teamNumber 1 or 2 picks the selection manager slot that receives the team and both
    /// portraits' players; any other value writes nothing.
    /// </summary>
    void SetTeamPlayers()
    {
        if (teamNumber == 1)
            TeamPlayerSelectionManager.Instance.SetTeam1(currentTeam, player1.CurrentPlayer, player2.CurrentPlayer);
        else if (teamNumber == 2)
            TeamPlayerSelectionManager.Instance.SetTeam2(currentTeam, player1.CurrentPlayer, player2.CurrentPlayer);
    }

    public void SetStarterTeam(Teams team)
    {
        defaultTeam = team;
    }


    public void InitTeamRosterController()
    {
        var roster = GetComponent<TeamRosterController>();
        roster.InitTeamRoster();
    }
}
