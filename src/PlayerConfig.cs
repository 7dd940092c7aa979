using System;
using System.Collections.Generic;
using UnityEngine;

// Every roster player, read from Resources "Players/Players". A team's first two active players are its starters.
public class PlayerConfig : ScriptableObject
{
    private static PlayerConfig _instance;

    public List<BasketPlayer> players;

    public static PlayerConfig instance
    {
        get
        {
            if (_instance == null) _instance = Resources.Load<PlayerConfig>("Players/Players");
            return _instance;
        }
    }

    public List<BasketPlayer> GetPlayersOfTeam(Teams team)
    {
        return players.FindAll(p => p.getTeamPlayerData(team) != null);
    }

    public List<BasketPlayer> GetActivePlayersOfTeam(Teams team, int[] excludedIDs = null)
    {
        return GetPlayersOfTeam(team).FindAll(p => !p.isLockedByDefault && (excludedIDs == null || !excludedIDs.Exist(p.currentIndex)));
    }

    public List<BasketPlayer> GetActivePlayersOfTeamInConference(Teams team, Conference conference)
    {
        return GetActivePlayersOfTeam(team).FindAll(p => IsActiveConference(conference, p.activeConferences));
    }

    // A player plays every conference unless his list marks it inactive.
    public bool IsActiveConference(Conference conference, List<ActiveConference> activeConferences)
    {
        ActiveConference entry = activeConferences == null ? null : activeConferences.Find(a => a.conference == conference);
        return entry == null || entry.isActive;
    }

    public List<BasketPlayer> GetStarters(Teams team)
    {
        List<BasketPlayer> active = GetActivePlayersOfTeam(team);
        return active.GetRange(0, Math.Min(2, active.Count));
    }

    public List<BasketPlayer> GetLineup(Teams team, bool isFirstPlayer)
    {
        return Lineup(GetActivePlayersOfTeam(team), isFirstPlayer);
    }

    public List<BasketPlayer> GetLineupInConference(Teams team, Conference conference, bool isFirstPlayer)
    {
        return Lineup(GetActivePlayersOfTeamInConference(team, conference), isFirstPlayer);
    }

    // The two starters in the order the portrait slots take them: the first team's slot 1 gets
    // the first starter, the second team's slot 4 (its player 2) gets the second. Null when short.
    List<BasketPlayer> Lineup(List<BasketPlayer> active, bool isFirstPlayer)
    {
        if (active.Count < 2) return null;
        List<BasketPlayer> lineup = active.GetRange(0, 2);
        if (!isFirstPlayer) lineup.Reverse();
        return lineup;
    }

    public BasketPlayer GetPlayer(int id)
    {
        return players.Find(p => p.currentIndex == id);
    }
}
