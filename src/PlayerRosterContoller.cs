using System;
using UnityEngine;

/// <summary>
/// Substitution: lists a team's other players for one portrait and puts the picked one in its
/// place. Its object must be active when the scene starts, so Awake hooks the picker.
/// </summary>
public class PlayerRosterContoller : MonoBehaviour
{
    public event Action OnSubstitute;
    public AvatarSelection avatarSelection;

    QUAVITIATeamPlayer portrait;
    Teams team;

    void Awake()
    {
        avatarSelection.onAvatarSelected.AddListener(OnAvatarSelected);
    }

    /// <summary>
    /// The two players already shown for the pair are left out; slots 1 and 2 are the home side.
    /// </summary>
    public void IntantiatePlayerRosters(QUAVITIATeamPlayer teamPlayer, Teams teamID)
    {
        portrait = teamPlayer;
        team = teamID;
        int[] shownPlayers = { teamPlayer.CurrentPlayer.currentIndex, teamPlayer.otherPortrait.CurrentPlayer.currentIndex };
        avatarSelection.LoadTeamRoster(teamID, teamPlayer.teamPlayer <= 2, shownPlayers);
    }

    public void HidePlayerRoster()
    {
        avatarSelection.Hide();
    }

    void OnAvatarSelected(SelectableAvatar avatar)
    {
        portrait.SetupPlayer(team, avatar.avatarLoader.playerInfo.player);
        if (OnSubstitute != null)
            OnSubstitute();
    }
}
