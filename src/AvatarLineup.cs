using UnityEngine;

/// <summary>
/// The 3D lineup: avatars 0 and 1 are the home pair, 2 and 3 the away pair. Its camera is
/// turned off while full-screen menus cover it.
/// </summary>
public class AvatarLineup : MonoBehaviour
{
    public static AvatarLineup instance;

    public GameObject lineupCamera;
    public AvatarLoader[] avatars;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    /// <summary>
    /// Does nothing in a scene without a lineup.
    /// </summary>
    public static void WillEnableCamera(bool willEnable)
    {
        if (instance != null)
            instance.lineupCamera.SetActive(willEnable);
    }

    /// <summary>
    /// The four players on court, from TeamPlayerSelectionManager.
    /// </summary>
    public void ShowActiveLineup()
    {
        TeamPlayerSelectionManager selection = TeamPlayerSelectionManager.Instance;
        ShowAvatar(0, selection.Team1Player1, selection.Team1, true);
        ShowAvatar(1, selection.Team1Player2, selection.Team1, true);
        ShowAvatar(2, selection.Team2Player1, selection.Team2, false);
        ShowAvatar(3, selection.Team2Player2, selection.Team2, false);
    }

    /// <summary>
    /// Each team's MVP in its first slot; the second slots are hidden.
    /// </summary>
    public void ShowLineupMVP(BasketPlayer homeMVP, BasketPlayer awayMVP)
    {
        TeamPlayerSelectionManager selection = TeamPlayerSelectionManager.Instance;
        ShowAvatar(0, homeMVP, selection.Team1, true);
        avatars[1].gameObject.SetActive(false);
        ShowAvatar(2, awayMVP, selection.Team2, false);
        avatars[3].gameObject.SetActive(false);
    }

    void ShowAvatar(int slot, BasketPlayer player, BasketballTeam team, bool isHome)
    {
        avatars[slot].gameObject.SetActive(true);
        avatars[slot].Load(new PlayerInfo { player = player, isHome = isHome, team = team });
    }
}
