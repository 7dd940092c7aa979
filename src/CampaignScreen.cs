using UnityEngine;

/// <summary>
/// Shows and hides the campaign menu. Sits on the menu object beside MainScreen.
/// </summary>
public class CampaignScreen : MonoBehaviour
{
    public GameObject campaignScreen;
    public QUAVITIACampaignController campaignController;

    /// <summary>
    /// Opens on team selection with the carousel centred on the campaign's current team;
    /// InitializeWithTeam also switches the music and starts LoadData.
    /// </summary>
    public void ShowCampaignScreen()
    {
        campaignScreen.SetActive(true);
        campaignController.GoToTeamSelection();
        campaignController.InitializeWithTeam(TeamConfig.instance.GetTeam(CampaignManager.instance.CurrentTeam));
    }

    public void HideCampaignScreen()
    {
        campaignScreen.SetActive(false);
    }
}
