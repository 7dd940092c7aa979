/*
 * Runs a main menu that slides its left and right panels in from configured hidden positions and
 * slides the credits button in, reversing both on hide. Start must run before showing or hiding,
 * because it records the panels' shown positions and the credits anchor. The menu buttons turn off
 * the menu root and hand control to sibling VersusScreen or CampaignScreen components, or load a
 * scene.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class MainScreen : MonoBehaviour
{
    public GameObject playSingleGame, quavitiaCampaign, multiplayer, achievements, quavitiaUpdates, store, lightning;
    public GameObject copyright, userPanel;
    public GameObject creditsButton;
    public PerlinShake shake;
    public GameObject mainScreen;

    public float tweenSpeed;

    public Transform leftPanel, rightPanel;

    private Vector2 showPositionLeftPanel;
    public Vector2 hidePositionLeftPanel;

    private Vector2 showPositionRightPanel;
    public Vector2 hidePositionRightPanel;

    private Vector3 creditsInitialPosition, userPanelInitialPosition;

    static MainScreen instance = null;

    public static MainScreen Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        // Each Awake overwrites the static reference, so the last MainScreen to awaken is what
        // Instance returns.
        instance = this;
        IronSourceManager.Instance.ShowInterstitial("mainscreen");
    }

    // Use this for initialization
    public void Start()
    {
                lightning.gameObject.SetActive(true);

        // Whatever local positions the panels have at Start become their shown targets, so the
        // scene must lay them out in their visible places.
        showPositionLeftPanel = leftPanel.localPosition;
        showPositionRightPanel = rightPanel.localPosition;
        creditsInitialPosition = creditsButton.GetComponent<RectTransform>().anchoredPosition;

        if (QUAVITIAPref.IsFirstPlay)
        {
        }
    }

    void GiveFirstPlayCoins()
    {
        UserModel.instance.coins.Earn(1000);
    }

    void Update()
    {
        // Pressing Delete in any frame clears all saved QUAVITIAPref data.
        if (Input.GetKeyDown(KeyCode.Delete))
            QUAVITIAPref.DeleteEverything();
    }

    public void ShowMainScreen()
    {
        copyright.gameObject.SetActive(false);
                lightning.gameObject.SetActive(true);

        playSingleGame.gameObject.SetActive(true);

        rightPanel.gameObject.SetActive(true);

        ShowCredits();
        HideUserPanel();

        mainScreen.SetActive(true);

        if (SettingsPanel.Instance())
        {
            SettingsPanel.Instance().isPregamePanel = true;
            SettingsPanel.Instance().hasDifficultySettings = true;
            SettingsPanel.Instance().hasTimerSettings = true;
        }

        // Snapping to the hidden spots first means the tween always starts off-screen, even if the
        // panels were already visible.
        leftPanel.localPosition = hidePositionLeftPanel;
        rightPanel.localPosition = hidePositionRightPanel;

        leftPanel.DOLocalMove(showPositionLeftPanel, tweenSpeed);
        rightPanel.DOLocalMove(showPositionRightPanel, tweenSpeed);
    }

    public void HideMainScreen()
    {
        leftPanel.DOLocalMove(hidePositionLeftPanel, tweenSpeed);
        rightPanel.DOLocalMove(hidePositionRightPanel, tweenSpeed);

        ShowUserPanel();
        HideCredits();
    }

    /// <summary>
    /// Must be started with StartCoroutine; after sec seconds it activates the object and plays
    /// "mainbtnAnim". DelayBackward below plays the same clip in reverse.
    /// </summary>
    public IEnumerator Delay(float sec, PBAUIAnimationEvent anim)
    {
        yield return new WaitForSeconds(sec);

        anim.gameObject.SetActive(true);
        anim.Play("mainbtnAnim");
    }

    public IEnumerator DelayBackward(float sec, PBAUIAnimationEvent anim)
    {
        yield return new WaitForSeconds(sec);

        anim.gameObject.SetActive(true);
        anim.PlayBackward("mainbtnAnim");
    }

    //Buttons
    public void GoToPlaySingleGame()
    {
        mainScreen.SetActive(false);

        // Picking single game again while the flag is still set asks the versus screen to reload
        // the last team and player.
        if (ScreenManagerSingleton.Instance.isOnPlaySingleGame)
            ScreenManagerSingleton.Instance.isLoadLastTeamAndPlayer = true;

        ScreenManagerSingleton.Instance.isOnPlaySingleGame = true;
        ScreenManagerSingleton.Instance.isOnCampaignMode = false;

        GetComponent<VersusScreen>().ShowVersusScreen();
    }

    public void GoToCampaignScreen()
    {
        mainScreen.SetActive(false);

        GetComponent<CampaignScreen>().ShowCampaignScreen();
    }

    public void GoToTrophyRoom()
    {
        SceneLoader.LoadScene("TrophiesMain");
    }

    public void ShowUserPanel()
    {
    }

    public void HideUserPanel()
    {
    }

    public void ShowCredits()
    {
        creditsButton.SetActive(true);

        // The credits button starts at (150, 150) and tweens to its recorded anchor;
        // anchoredPosition is a Vector2, so the z value is dropped.
        creditsButton.GetComponent<RectTransform>().anchoredPosition = new Vector3(150f, 150f, creditsInitialPosition.z);
        creditsButton.GetComponent<RectTransform>().DOAnchorPos(creditsInitialPosition, tweenSpeed);
    }

    private void HideCredits()
    {
        // The button moves to x = 2000 with y unchanged and stays active; ShowCredits later resets
        // it.
        creditsButton.GetComponent<RectTransform>().DOAnchorPos(new Vector3(2000f, creditsInitialPosition.y, creditsInitialPosition.z), tweenSpeed);
    }
}
