using System;

/// <summary>
/// One team's campaign, saved as JSON in PlayerPrefs.
/// </summary>
[Serializable]
public class TeamData
{
    public Teams team;
    public ConferenceData conferenceData;
}
