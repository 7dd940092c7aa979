using System.Collections.Generic;
using UnityEngine;

// Every team's names, colours and resource paths, read from Resources "Teams/Teams".
public class TeamConfig : ScriptableObject
{
    private static TeamConfig _instance;

    public List<BasketballTeam> teams;

    public static TeamConfig instance
    {
        get
        {
            if (_instance == null) _instance = Resources.Load<TeamConfig>("Teams/Teams");
            return _instance;
        }
    }

    public BasketballTeam GetTeam(Teams team)
    {
        return teams.Find(t => t.TeamID == team);
    }
}
