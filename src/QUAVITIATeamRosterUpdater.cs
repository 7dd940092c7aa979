/*
 * Keeps one side's team carousel in step with the other side's. SetDefaultTeam, run from Start and
 * from each OnEnable, shows every roster item except the other side's default team, centres and
 * snaps to this side's default, sets the alpha and loads the players. When a snap settles on a new
 * team, the portraits reload and the selection manager is updated. The other updater then rebuilds
 * its list to hide this team, and the team name is announced.
 */
using UnityEngine;

/// <summary>
/// This version works from QUAVITIATeamRosterController and UIScrollSnap, and announces through
/// QUAVITIATeamAnnouncer. Each side hides the team chosen on the other side so both sides cannot hold
/// the same team.
/// </summary>
public class QUAVITIATeamRosterUpdater : MonoBehaviour
{
	public enum TeamNumber{
		Team1,
		Team2
	}


    public QUAVITIATeamRosterUpdater otherUpdater;
    public bool isRandomTeamStarter;
    public Teams defaultTeam;
    Teams lastTeamSelected;
    public TeamNumber teamNumber;
    public QUAVITIATeamPlayer player1;
    public QUAVITIATeamPlayer player2;

    #region Unity Functions

    public void Start()
    {
        var scrollSnap = GetComponent<UIScrollSnap>();

        var player1fade = player1.GetComponent<FadeInFadeOutAnim>();
        var player2fade = player2.GetComponent<FadeInFadeOutAnim>();
        var teamAnnouncer = GetComponent<QUAVITIATeamAnnouncer>();
        var controller = GetComponent<QUAVITIATeamRosterController>();
        lastTeamSelected = defaultTeam;

        // Settling on the same team only shows the portraits again. A different team runs the full
        // update and clears isUsingPreviousPlayer, so later starter picks do not reuse the stored
        // pair.
        scrollSnap.OnLerpDoneAction += () =>
        {
            Teams currentTeamSelected = controller.GetCurrentTeamSelected("OnLerpDoneAction").TeamID;
            if (lastTeamSelected == currentTeamSelected)
            {
                lastTeamSelected = currentTeamSelected;
                player1fade.Show();
                player2fade.Show();
            }
            else
            {
                lastTeamSelected = currentTeamSelected;
                TeamChanged(currentTeamSelected);
                SetTeamPlayers();
                UpdateOtherUpdater();
                teamAnnouncer.PlaySound(currentTeamSelected);
                player1fade.Show();
                player2fade.Show();
				player1.isUsingPreviousPlayer = false;
				player2.isUsingPreviousPlayer = false;
            }
        };

        // A drag turns off reuse of the stored pair and hides both portraits until the snap
        // settles.
        scrollSnap.OnDragAction += () =>
		{
			player1.isUsingPreviousPlayer = false;
			player2.isUsingPreviousPlayer = false;
            player1fade.Hide();
            player2fade.Hide();
        };
        SetDefaultTeam();
    }

    public void OnEnable()
    {
        SetDefaultTeam();
        Debug.Log("OnEnable");
    }

    public void SetDefaultTeam()
    {
        var controller = GetComponent<QUAVITIATeamRosterController>();
        var scrollSnap = GetComponent<UIScrollSnap>();
        controller.ShowAllRosterItem();
        // The other side's default is hidden here, not its current pick, so the two sides do not
        // open on the same team.
        controller.HideRosterItem(otherUpdater.defaultTeam.ToString());
        scrollSnap.Init();
        controller.CenterTeamInList(defaultTeam);
        controller.ArrangeTeamOrder();
        // The index is read after ArrangeTeamOrder, so it matches the rearranged list that
        // setScreen works on.
        int index = controller.GetIndexByTeam(defaultTeam);
        scrollSnap.setScreen(index);
        if (ScreenManagerSingleton.Instance.isOnCampaignMode)
        {
            controller.ChangeAlpha(defaultTeam, false , true);
        }else{
            controller.ChangeAlpha(defaultTeam, false , false);
        }
        lastTeamSelected = defaultTeam;
        TeamChanged(defaultTeam);
        SetTeamPlayers();
    }

    #endregion

    #region Custom Functions
    /// <summary>
    /// Rebuilds this list to hide the other side's current team while keeping this side on its own
    /// current team. For example, if this side shows Alaska and the other picks Kia, Kia disappears
    /// and Alaska is re-centred.
    /// </summary>
    public void UpdateTeamRoster()
    {
        var otherController = otherUpdater.GetComponent<QUAVITIATeamRosterController>();
        var otherScrollSnap = otherUpdater.GetComponent<UIScrollSnap>();

        var controller = GetComponent<QUAVITIATeamRosterController>();
        var scrollSnap = GetComponent<UIScrollSnap>();

        BasketballTeam basketballTeam = otherController.GetCurrentTeamSelected("UpdateTeamRoster basketballTeam");
        Teams lastTeam = controller.GetCurrentTeamSelected("UpdateTeamRoster lastTeam").TeamID;

        controller.ShowAllRosterItem();
        controller.HideRosterItem(basketballTeam.TeamID.ToString());
        scrollSnap.Init();
        controller.CenterTeamInList(lastTeam);
        controller.ArrangeTeamOrder();
        int index = controller.GetIndexByTeam(lastTeam);
        scrollSnap.setScreen(index);
    }

    public void TeamChanged(Teams team)
    {
        player1.TeamChanged(team);
        player2.TeamChanged(team);
    }

    public void UpdateOtherUpdater()
    {
        otherUpdater.UpdateTeamRoster();
    }

    /// <summary>
    /// Reads the team from this side's controller and both players from the portraits; teamNumber
    /// picks the manager slot.
    /// </summary>
    void SetTeamPlayers()
    {
        var controller = GetComponent<QUAVITIATeamRosterController>();
        BasketballTeam basketballTeam = controller.GetCurrentTeamSelected("SetTeamPlayers");
        if (teamNumber == TeamNumber.Team1)
            TeamPlayerSelectionManager.Instance.SetTeam1(basketballTeam,player1.CurrentPlayer,player2.CurrentPlayer);
        else if (teamNumber == TeamNumber.Team2)
            TeamPlayerSelectionManager.Instance.SetTeam2(basketballTeam,player1.CurrentPlayer,player2.CurrentPlayer);
    }

    #endregion
}
