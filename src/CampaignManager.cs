using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Holds the selected team's campaign and keeps every team's campaign in PlayerPrefs
/// ("campaign_" + team, JSON), so it continues after a restart.
/// </summary>
public class CampaignManager : MonoBehaviour
{
    const string KeyPrefix = "campaign_";

    private static CampaignManager _instance;
    public static CampaignManager instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject gameObject = new GameObject("CampaignManager");
                _instance = gameObject.AddComponent<CampaignManager>();
                GameObject.DontDestroyOnLoad(gameObject);
            }
            return _instance;
        }
    }

    public bool isDoneInitializing { get; private set; }
    public Teams CurrentTeam { get; private set; }

    /// <summary>
    /// The final score of the last campaign match (null after a single game); the elimination or
    /// playoff screen records it and clears it.
    /// </summary>
    public MatchInfo matchInfo;

    private Dictionary<Teams, TeamData> teams;
    private TeamData teamData;
    private ConferenceData conferenceData;

    public void InitAndLoad()
    {
        if (teams == null)
        {
            teams = new Dictionary<Teams, TeamData>();
            foreach (Teams team in Enum.GetValues(typeof(Teams)))
            {
                string json = PlayerPrefs.GetString(KeyPrefix + team);
                if (!string.IsNullOrEmpty(json))
                {
                    teams[team] = JsonConvert.DeserializeObject<TeamData>(json);
                }
            }
        }
        isDoneInitializing = true;
    }

    public void SetSelectedTeam(Teams team)
    {
        CurrentTeam = team;
    }

    /// <summary>
    /// Null when the team never started a campaign.
    /// </summary>
    public TeamData GetTeamData(Teams team)
    {
        InitAndLoad();
        TeamData data;
        teams.TryGetValue(team, out data);
        return data;
    }

    public void CreateTeamData(Teams team)
    {
        if (GetTeamData(team) == null)
        {
            teams[team] = new TeamData { team = team };
        }
    }

    public void ResetTeamData(Teams team)
    {
        InitAndLoad();
        teams.Remove(team);
        PlayerPrefs.SetString(KeyPrefix + team, "");
        PlayerPrefs.Save();
        if (teamData != null && teamData.team == team)
        {
            teamData = null;
            conferenceData = null;
        }
    }

    public void LoadTeam(Teams team)
    {
        CurrentTeam = team;
        teamData = GetTeamData(team);
    }

    /// <summary>
    /// Loads the current team's conference in progress and its difficulty.
    /// </summary>
    public void LoadConference()
    {
        conferenceData = GetInprogressConference(teamData);
        if (conferenceData != null)
        {
            BSGameplaySettings.campaign_difficulty_level = (int)conferenceData.difficultyName;
        }
    }

    public ConferenceData GetInprogressConference(TeamData data)
    {
        if (data == null || data.conferenceData == null)
        {
            return null;
        }
        ConferenceData conf = data.conferenceData;
        if (conf.elimination.status == ElimRoundProgress.InProgress || conf.playoffs.status == PlayoffsProgress.InProgress)
        {
            return conf;
        }
        return null;
    }

    public ConferenceData GetCurrentConferenceData()
    {
        return conferenceData;
    }

    /// <summary>
    /// Starts a new run of the conference for the current team at the campaign difficulty: a round
    /// robin of the user's team (first) and every team active in that conference.
    /// </summary>
    public void CreateConference(Conference conference)
    {
        CreateTeamData(CurrentTeam);
        teamData = teams[CurrentTeam];

        conferenceData = new ConferenceData();
        conferenceData.conference = conference;
        conferenceData.difficultyName = (Difficulty)BSGameplaySettings.campaign_difficulty_level;
        conferenceData.elimination = new Elimination();
        conferenceData.elimination.status = ElimRoundProgress.InProgress;
        conferenceData.elimination.elimTeams.Add(new EliminationTeam { team = CurrentTeam });
        foreach (BasketballTeam basketballTeam in TeamConfig.instance.teams)
        {
            ActiveConference active = basketballTeam.getConference(conference);
            if (basketballTeam.TeamID != CurrentTeam && active != null && active.isActive)
            {
                conferenceData.elimination.elimTeams.Add(new EliminationTeam { team = basketballTeam.TeamID });
            }
        }
        conferenceData.playoffs = new Playoffs();
        conferenceData.playoffs.team = CurrentTeam;

        teamData.conferenceData = conferenceData;
        Save();
    }

    public void Save()
    {
        PlayerPrefs.SetString(KeyPrefix + teamData.team, JsonConvert.SerializeObject(teamData));
        PlayerPrefs.Save();
    }
}
