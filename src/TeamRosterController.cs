using System;

/// <summary>
/// The older carousel's team list, driven by QUAVITIATeamLogo with HorizontalScrollSnap, which
/// counts teams from 0.
/// </summary>
public class TeamRosterController : QUAVITIATeamRosterController
{
    public void InitTeamRoster()
    {
        ShowAllRosterItem();
    }

    public void ChangeAlpha(int index, bool isDragging)
    {
        ChangeAlpha((Teams)Enum.Parse(typeof(Teams), VisibleItems()[index].name), isDragging);
    }
}
