using UnityEngine;

/// <summary>
/// Start of the menu scene: the title waits for its intro animation and a tap when
/// SceneLoader.tapToStart is set, then the menu opens on the screen the last match left.
/// Sits on the menu object with MainScreen, VersusScreen and CampaignScreen.
/// </summary>
public class TitleScreen : MonoBehaviour
{
    public bool animationDone;
    public GameObject titleScreen;
    bool isMenuOpen;

    void Start()
    {
        if (SceneLoader.showAd)
            IronSourceManager.Instance.ShowInterstitial("titlescreen");
        // showAd is turned off for one load only.
        SceneLoader.showAd = true;

        titleScreen.SetActive(SceneLoader.tapToStart);
    }

    /// <summary>
    /// Opens the menu one frame after every Start has run, so MainScreen has stored its panel
    /// positions first.
    /// </summary>
    void Update()
    {
        if (!isMenuOpen && !titleScreen.activeSelf)
        {
            isMenuOpen = true;
            OpenMenu();
        }
    }

    /// <summary>
    /// The title's tap button; taps during the intro animation are ignored.
    /// </summary>
    public void TapToStart()
    {
        if (!animationDone)
            return;

        SceneLoader.tapToStart = false;
        titleScreen.SetActive(false);
    }

    /// <summary>
    /// After a campaign match the campaign screen opens on the round the match was played in,
    /// which records it; otherwise the main menu slides in.
    /// </summary>
    void OpenMenu()
    {
        ScreenManagerSingleton state = ScreenManagerSingleton.Instance;
        CampaignScreen campaignScreen = GetComponent<CampaignScreen>();
        if (state.isOnCampaignMode && state.screenState == ScreenManagerSingleton.ScreenState.EliminationScreen)
        {
            campaignScreen.ShowCampaignScreen();
            campaignScreen.campaignController.GoToEliminations();
        }
        else if (state.isOnCampaignMode && state.screenState == ScreenManagerSingleton.ScreenState.PlayOffs)
        {
            campaignScreen.ShowCampaignScreen();
            campaignScreen.campaignController.GoToPlayOffsScreen();
        }
        else
        {
            GetComponent<MainScreen>().ShowMainScreen();
        }
    }
}
