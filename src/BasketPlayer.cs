/*
 * A serializable roster entry: ratings, a default lock flag, conference memberships and per-team
 * data. Both lists start empty rather than null.
 */
using System;
using System.Collections.Generic;

// One roster player: name, position, ratings (0..100) and his data for each team he plays for.
[Serializable]
public class BasketPlayer
{
    public int currentIndex;
    public string firstName;
    public string lastName;
    public string positionCode;
    public int speed;
    public int threePoints;
    public int dunk;
    public int pass;
    public int dribble;
    public int steal;
    public int block;
    public Head frontHead;
    public bool isLockedByDefault;
    public List<ActiveConference> activeConferences = new List<ActiveConference>();
    public List<TeamPlayerData> teamPlayerData = new List<TeamPlayerData>();

    public string formatedName
    {
        // First letter of firstName, a dot and lastName: "Xy" and "Zed" give "X. Zed".
        get { return firstName.Substring(0, 1) + ". " + lastName; }
    }

    public TeamPlayerData getTeamPlayerData(Teams team)
    {
        // Returns the first entry for that team, or the default value when none matches.
        return teamPlayerData.Find(data => data.teamID == team);
    }
}
