using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The team and starter pick before a match: two carousels, one per side. Sits on the menu
/// object beside MainScreen; its play button starts the match scene.
/// </summary>
public class VersusScreen : MonoBehaviour
{
    public GameObject versusScreen;
    public QUAVITIATeamRosterUpdater team1Updater;
    public QUAVITIATeamRosterUpdater team2Updater;
    bool isFromCampaign;

    /// <summary>
    /// A single game lets both carousels move and starts on their default teams; otherwise the
    /// given teams are set and the carousels are locked. Both defaults are set before the panel
    /// is enabled, because each side hides the other side's default.
    /// </summary>
    public void ShowVersusScreen(bool isSingleGame = true, Teams team1 = default(Teams), Teams team2 = default(Teams))
    {
        isFromCampaign = false;
        if (!isSingleGame)
        {
            team1Updater.defaultTeam = team1;
            team2Updater.defaultTeam = team2;
        }
        team1Updater.GetComponent<ScrollRect>().horizontal = isSingleGame;
        team2Updater.GetComponent<ScrollRect>().horizontal = isSingleGame;

        versusScreen.SetActive(true);
    }

    /// <summary>
    /// Back then returns to the campaign screen instead of the main menu.
    /// </summary>
    public void ShowVersusScreenFromEliminationScreen()
    {
        isFromCampaign = true;
    }

    public void Back()
    {
        versusScreen.SetActive(false);
        if (isFromCampaign)
            GetComponent<CampaignScreen>().ShowCampaignScreen();
        else
            GetComponent<MainScreen>().ShowMainScreen();
    }

    /// <summary>
    /// Starts a new match from its first quarter with the teams and starters the carousels
    /// published to TeamPlayerSelectionManager.
    /// </summary>
    public void Play()
    {
        BSGameManager.quarter = 1;
        SceneLoader.LoadScene("Test_101");
    }
}
