/*
 * Drives the campaign menu: a team carousel, a conference choice, and elimination and playoff
 * panels, switched between by the GoTo methods that toggle four panel GameObjects. LoadData asks
 * CampaignManager to load, then a coroutine waits for it before filling the difficulty option and
 * hooking the carousel's lerp-done callback to ShowTeamProgress and the team announcer. Starting
 * or continuing reads the selected team's saved TeamData and its in-progress conference to choose
 * the next panel. Match buttons pass both team IDs to the versus screen, and FinalsDone maps the
 * conference to a cup and loads the championship scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class QUAVITIACampaignController : MonoBehaviour {

    /// <summary>
    /// Campaign IDs accepted by SetChosenCampaign, numbered 1 to 5.
    /// </summary>
    const int AllFilipino = 1;
    const int Governors = 2;
    const int Commissioners = 3;
    const int Renrivik = 4;
    const int Christmas = 5;

    /// <summary>
    /// One value per panel; GetState reports which panel is active.
    /// </summary>
    public enum CampaignScreenStatus
    {
        TeamSelection,
        CampaignSelection,
        Elimination,
        PlayOffs
    }

    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened controller.
    /// </summary>
    static QUAVITIACampaignController instance = null;
    public static QUAVITIACampaignController Instance{ get{ return instance; } }

    private CampaignManager campaignManager;
    public Conference conference;
    public QUAVITIATeamRosterController teamRosterController;
    public StandingsController standingsController;

    public Text campaignText;
    public Text progressText;
    public Text winText;
    public Text loseText;
    public Button resetButton;
    public Text startButtonText;
    public OptionListButton difficultyOption;

    /// <summary>
    /// Indexed by the zero-based difficulty option index; DifficultyChanged shows only the entry at
    /// that index.
    /// </summary>
    public List<GameObject> scrollViews;

    public  GameObject teamSelection;
    public GameObject campaignSelection;
    public GameObject eliminations;
    public GameObject playOffs;

    public MainScreen screenManager;



    void Awake()
    {
        instance = this;
        // Cached once here; CampaignManager.instance must already be assigned when this component
        // wakes.
        campaignManager = CampaignManager.instance;
    }

    void Initialize()
    {
        // Checks the playlist before loading, the same order InitializeWithTeam uses.
        CheckPlaylist();
        LoadData();
        
    }


    public void LoadData()
    {
        Debug.Log("Loaded Local Data");
        
        CampaignManager.instance.InitAndLoad();

        // InitAndLoad returns before loading completes, so the rest of the setup runs in a
        // coroutine that waits for the manager's flag.
        StartCoroutine(CheckCampaignManagerFinishInitializing());
       
    }

    IEnumerator CheckCampaignManagerFinishInitializing()
    {
        

        // Polls once per frame; if the flag is never set, the difficulty option and carousel
        // callback are never set up.
        while(!CampaignManager.instance.isDoneInitializing)
        {
            yield return null;
        }

        

        difficultyOption.Load(new string[]
           { 
               "rookie", 
               "veteran", 
               "legend",
               "hardcore"
           });


        // The stored difficulty level starts at 1 and the option index at 0, so level 1 selects
        // "rookie" at index 0 and level 4 selects "hardcore" at index 3.
        difficultyOption.index = BSGameplaySettings.campaign_difficulty_level - 1;



        UIScrollSnap scrollSnap = teamRosterController.GetComponent<UIScrollSnap>();

        // The handler is assigned, not added, so a rerun of this coroutine replaces it and a swipe
        // refreshes progress and plays the announcer once.
        scrollSnap.OnLerpDoneAction = () =>
        {
            ShowTeamProgress();
            // The string passed to GetCurrentTeamSelected names the calling method.
            BasketballTeam basketballTeam = teamRosterController.GetCurrentTeamSelected("CheckCampaignManagerFinishInitializing");
            Teams teamSoundToPlay = basketballTeam.TeamID;
   
            QUAVITIATeamAnnouncer teamAnnouncer = teamRosterController.gameObject.GetComponent<QUAVITIATeamAnnouncer>();
            teamAnnouncer.PlaySound(teamSoundToPlay);
            Debug.Log("play sound");
            
        };


        Debug.Log("campaign controller started " + CampaignManager.instance.CurrentTeam);

        //show the currentTeamProgress
        
        ShowTeamProgress();
    }

    public void InitializeWithTeam(BasketballTeam basketballTeam)
    {
        // Order matters: the carousel is initialised, the team is centred and the list rearranged
        // before its index is looked up, because the index depends on the new order.
        Teams team = basketballTeam.TeamID;
        UIScrollSnap scrollSnap = teamRosterController.GetComponent<UIScrollSnap>();
        scrollSnap.Init();

        teamRosterController.CenterTeamInList(team);
        teamRosterController.ArrangeTeamOrder();

        int convertedTeamToIndex = teamRosterController.GetIndexByTeam(team);


        // The same index is stored as the starting screen and applied to the carousel immediately.
        scrollSnap.StartingScreen = convertedTeamToIndex;
        
        scrollSnap.setScreen(convertedTeamToIndex);
        teamRosterController.ChangeAlpha(team, false);
        CheckPlaylist();
        LoadData();
    }

    public void CheckPlaylist()
    {
        DarkTonic.MasterAudio.PlaylistController masterPlaylistController = DarkTonic.MasterAudio.MasterAudio.OnlyPlaylistController;
        string playListName = masterPlaylistController.PlaylistName;
        // Only this one playlist name triggers a switch; any other playlist keeps playing.
        if (playListName == "Liga")//master audio
        {
            DarkTonic.MasterAudio.MasterAudio.ChangePlaylistByName("LigaNgMgaBida", true);
        }
    }

    public void ShowTeamProgress()
    {
        
        //they swiped to a different team then show the new team
        BasketballTeam basketballTeam = teamRosterController.GetCurrentTeamSelected("ShowTeamProgress");
       
        TeamData teamData = CampaignManager.instance.GetTeamData(basketballTeam.TeamID);

       

        // A team with no saved data shows the defaults and cannot be reset.
        if (teamData == null)
        {
            SetTeamData("not started"
                        , "none"
                        , "0"
                        , "0");
            resetButton.interactable = false;
            startButtonText.text = "Start Campaign";
            
        }
        else
        {
            //team is in
            startButtonText.text = "Continue Campaign";
            resetButton.interactable = true;

            // Defaults used when the team has data but no conference in progress, or no bracket is
            // found.
            string campaign = "not started";
            string progress = "none";
            string win = "0";
            string lose = "0";

            //retrieve current team.campaign data
            ConferenceData inprogressConference = CampaignManager.instance.GetInprogressConference(teamData);

            if (inprogressConference == null)
            {
                campaign = "not started";
                Debug.Log("no campaign data");

             
            }
            else
            {
                Debug.Log("have campaign data");
                campaign = inprogressConference.conference.ToString();
                //get the specific stage
                //elimination or playoffs
                Elimination elimination = inprogressConference.elimination;
                Playoffs playoffs = inprogressConference.playoffs;

                // Elimination is checked first, so if both stages report InProgress the
                // elimination record is shown.
                if (elimination.status == ElimRoundProgress.InProgress)
                {
                    progress = "Elimination";
                    EliminationTeam elimTeam = GetMyTeamOnElimination(elimination);
                    win = elimTeam.wins+"";
                    lose = elimTeam.lose+"";
                }
                else if (playoffs.status == PlayoffsProgress.InProgress)
                {
                    progress = "PlayOffs - " + playoffs.currentRound.ToString();
                    // The series score is shown from the team's side: if the team is teamA with
                    // teamAWins 2 and teamBWins 1, win is "2" and lose is "1"; as teamB the same
                    // bracket gives win "1" and lose "2".
                    RoundBracket round = GetMyRoundBracket(playoffs);



                    if (round != null)
                    {
                        if (round.teamA == playoffs.team)
                        {
                            win = round.teamAWins + "";
                            lose = round.teamBWins + "";
                        }
                        else if (round.teamB == playoffs.team)
                        {
                            win = round.teamBWins + "";
                            lose = round.teamAWins + "";
                        }
                    }
                }


                // The difficulty name is shown on a second line under the conference name.
                campaign = campaign + "\n" + inprogressConference.difficultyName.ToString();
            }
            
      


            SetTeamData(campaign, progress, win, lose);


            
        }

       
      
    }

    private RoundBracket GetMyRoundBracket(Playoffs playoffs)
    {
        List<RoundBracket> roundBrackets = null;
        // The current round picks which bracket list to search.
        switch (playoffs.currentRound)
        {
            case PlayOffRound.Quarter:
                roundBrackets = playoffs.quarterBracket;
                break;
            case PlayOffRound.Semi:
                roundBrackets = playoffs.semiBracket;
                break;
            case PlayOffRound.Finals:
                roundBrackets = playoffs.finalBracket;
                break;
        }

        // Returns the first bracket in which the playoff team is either side, or null if none.
        foreach (RoundBracket roundBracket in roundBrackets)
        {
            if (roundBracket.teamA == playoffs.team)
            {
                return roundBracket;
            }
            else if (roundBracket.teamB == playoffs.team)
            {
                return roundBracket;
            }
        }
        
        return null;
    }


    private EliminationTeam GetMyTeamOnElimination(Elimination elim)
    {
        // Matches against the team selected in the carousel, not against the campaign manager's
        // current team; returns null when that team is not in the list.
        BasketballTeam basketballTeam = teamRosterController.GetCurrentTeamSelected("GetMyTeamOnElimination");

        List<EliminationTeam> teams = elim.elimTeams;

        foreach (EliminationTeam elimTeam in teams)
        {
            if (elimTeam.team == basketballTeam.TeamID)
            {
                return elimTeam;
            }

        }

        return null;
    }

    private void SetTeamData(string campaign, string progress, string win, string lose)
    {
        campaignText.text = campaign;
        progressText.text = progress;
        winText.text = win;
        loseText.text = lose;

    }

    /// <summary>
    /// The selected team is stored before InitializeWithTeam rearranges the carousel, so the rest of this
    /// method uses the same team.
    /// </summary>
    public void StartCampaign()
    {
        BasketballTeam basketballTeam = teamRosterController.GetCurrentTeamSelected("StartCampaign");
        campaignManager.SetSelectedTeam(basketballTeam.TeamID);
        InitializeWithTeam(basketballTeam);

        // Team data is read after InitializeWithTeam, so it reflects the data reloaded there.
        TeamData teamData = campaignManager.GetTeamData(basketballTeam.TeamID);

        if(teamData == null)
        {
            //start campaign and set the current team

            campaignManager.SetSelectedTeam(basketballTeam.TeamID);
            GoToCampaignSelection();
        }
        else
        {
            //team is in
            //what conference is in progress, or else make new conference with current difficult

            campaignManager.LoadTeam(basketballTeam.TeamID);
            //look if there is an inprogress conference
            ConferenceData inprogressConference = campaignManager.GetInprogressConference(teamData);

           
            // A team with data but no conference in progress goes back to choosing a conference.
            if(inprogressConference == null)
            {
                GoToCampaignSelection();
            }
            else
            {
                //contnue the campaign
                campaignManager.LoadConference();

                Elimination elimination = inprogressConference.elimination;
                Playoffs playOffs = inprogressConference.playoffs;

                // The elimination screen is initialised and its scroll snap rebuilt here whichever
                // stage is in progress, and GoToEliminations repeats both calls.
                eliminations.GetComponent<EliminationScreen>().Initialize();
                eliminations.GetComponent<EliminationScreen>().ReInitScrollSnap();

                //clears the eliminations because we want to intialize it later on
                ClearEliminationData();

                // Elimination wins over playoffs as in ShowTeamProgress; if neither is in
                // progress, no panel change is made.
                if (elimination.status == ElimRoundProgress.InProgress)
                {
                    
                    GoToEliminations();
                }
                else if (playOffs.status == PlayoffsProgress.InProgress)
                {
                    Debug.Log("going to playoff screen");
                    GoToPlayOffsScreen();
                }
            }
        }
    }

    //1 all filipino
    //2 governors
    //3 commissioners
    //4 renrivik
    //5 christmas


    public void SetChosenCampaign(int campaignID)
    {
        // Any ID outside 1 to 5 leaves the conference field unchanged.
        if(campaignID == AllFilipino)
        {
            conference = Conference.AllFilipinoCup;
        }
        else if(campaignID == Governors)
        {
            conference = Conference.Governors;
        }
        else if (campaignID == Commissioners)
        {
            conference = Conference.Commisioner;
        }
        else if (campaignID == Renrivik)
        {
            conference = Conference.Renrivik;
        }
        else if (campaignID == Christmas)
        {
            conference = Conference.Christmas;
        }

    }

    /// <summary>
    /// Uses the conference last set by SetChosenCampaign, or the field's inspector value if none
    /// was set.
    /// </summary>
    public void ProceedToEliminationScreen()
    {
        BasketballTeam basketballTeam = teamRosterController.GetCurrentTeamSelected("ProceedToEliminationScreen");
        // Team data is created before the conference, then the elimination panel is opened.
        CampaignManager.instance.CreateTeamData(basketballTeam.TeamID);
        CampaignManager.instance.CreateConference(conference);
        GoToEliminations();
    }

    public void ResetTeamCampaign()
    {
        BasketballTeam basketballTeam = teamRosterController.GetCurrentTeamSelected("ResetTeamCampaign");

        // The defaults are written first, then ShowTeamProgress refreshes from the manager's data.
        campaignManager.ResetTeamData(basketballTeam.TeamID);
        SetTeamData("not started", "none", "0", "0");
        ShowTeamProgress();

        // Disabled after ShowTeamProgress, overriding the button state that method sets.
        resetButton.interactable = false;
    }
    
    #region screen functions

     public void GoToTeamSelection()
    {
        campaignSelection.gameObject.SetActive(false);
        eliminations.gameObject.SetActive(false);
        playOffs.gameObject.SetActive(false);

        teamSelection.gameObject.SetActive(true);

        
    }

     /// <summary>
     /// Unlike the other GoTo methods, this one leaves the eliminations panel as it is.
     /// </summary>
     public void GoToCampaignSelection()
    {
        teamSelection.gameObject.SetActive(false);
        
        campaignSelection.gameObject.SetActive(true);
        playOffs.gameObject.SetActive(false);
    }

     public void GoToEliminations()
     {
         //go to tournament bracket 
         //or go to continue campaign

         teamSelection.gameObject.SetActive(false);
         campaignSelection.gameObject.SetActive(false);
         playOffs.gameObject.SetActive(false);

         // The elimination screen is initialised and its scroll snap rebuilt before the panel
         // becomes active.
         EliminationScreen eliScreen = eliminations.GetComponent<EliminationScreen>();
         eliScreen.Initialize();
         eliScreen.ReInitScrollSnap();
         eliminations.gameObject.SetActive(true);

     }

     public void GoToPlayOffsScreen()
     {
         teamSelection.gameObject.SetActive(false);
         campaignSelection.gameObject.SetActive(false);

        eliminations.gameObject.SetActive(false);
        // The panel is activated before the simulator's Init runs.
        playOffs.gameObject.SetActive(true);
        PlayOffSimulator simulator = playOffs.GetComponent<PlayOffSimulator>();
        simulator.Init();

     }
    #endregion

    /// <summary>
    /// cleans the bracket from the previous conference stage
    /// </summary>
    public void ClearEliminationData()
    {
        EliminationScreen eliScreen = eliminations.GetComponent<EliminationScreen>();
        eliScreen.ClearRosterItems();
    }
    
    public void GoToVSScreenFromElimination()
    {
        ScreenManagerSingleton.Instance.isOnCampaignMode = true;
        // The opponent is read from the elimination simulator before the elimination data is
        // cleared.
        EliminationSimulator eliminationSimulator = eliminations.GetComponent<EliminationSimulator>(); 

        Teams myTeam = campaignManager.CurrentTeam;
        Teams enemyTeam = eliminationSimulator.EnemyThisRound;

        Debug.Log(myTeam.ToString() +  " vs " + enemyTeam.ToString());

        screenManager.GetComponent<CampaignScreen>().HideCampaignScreen();
        screenManager.GetComponent<VersusScreen>().ShowVersusScreen(false, myTeam, enemyTeam);
        screenManager.GetComponent<VersusScreen>().ShowVersusScreenFromEliminationScreen();
        ClearEliminationData();

        // The screen state is set last, after the versus screen is shown and elimination data
        // cleared.
        ScreenManagerSingleton.Instance.screenState = ScreenManagerSingleton.ScreenState.EliminationScreen;
    }

    /// <summary>
    /// Same hand-off as from eliminations, but the opponent comes from the playoff simulator, the
    /// screen state is set before the versus screen is shown, and no elimination data is cleared.
    /// </summary>
    public void GoToVSScreenFromPlayOffs()
    {
        PlayOffSimulator simulator = playOffs.GetComponent<PlayOffSimulator>();

        Teams myTeam = campaignManager.CurrentTeam;
        Teams enemyTeam = simulator.enemyTeam;
        Debug.Log(myTeam.ToString() + " vs " + enemyTeam.ToString());

        ScreenManagerSingleton.Instance.isOnCampaignMode = true;
        ScreenManagerSingleton.Instance.screenState = ScreenManagerSingleton.ScreenState.PlayOffs;
        screenManager.GetComponent<CampaignScreen>().HideCampaignScreen();
        screenManager.GetComponent<VersusScreen>().ShowVersusScreen(false, myTeam, enemyTeam);
        screenManager.GetComponent<VersusScreen>().ShowVersusScreenFromEliminationScreen();

        Debug.Log("isonCampaign mode " + ScreenManagerSingleton.Instance.isOnCampaignMode);
    }

    public void FinalsDone()
    {
        //get current stage then show champion if its finals
        CupType cup = CupType.NONE;
        CampaignManager campaignManager = CampaignManager.instance;

        ConferenceData conferenceData = campaignManager.GetCurrentConferenceData();

        // Each of the five conferences maps to its own cup type; any other conference keeps
        // CupType.NONE.
        if (conferenceData.conference == Conference.AllFilipinoCup)
        {
            cup = CupType.ALLFILIPINO_CUP;
        }
        else if (conferenceData.conference == Conference.Commisioner)
        {
            cup = CupType.COMMISSIONERS_CUP;
        }
        else if (conferenceData.conference == Conference.Governors)
        {
            cup = CupType.GOVERNORS_CUP;
        }
        else if (conferenceData.conference == Conference.Renrivik)
        {
            cup = CupType.RENRIVIK_CUP;
        }
        else if (conferenceData.conference == Conference.Christmas)
        {
            cup = CupType.CHRISTMAS_CUP;
        }


        int difficultyLevel = BSGameplaySettings.campaign_difficulty_level;
        Teams team = campaignManager.CurrentTeam;


        // The champion scene is set up before the scene loads, with the difficulty read from the
        // gameplay settings rather than from the conference data.
        ChampionSceneController.Setup(cup, difficultyLevel, team);

        ScreenManagerSingleton.Instance.screenState = ScreenManagerSingleton.ScreenState.TitleScreen;

        // These SceneLoader flags and the title screen state are set before LoadScene.
        SceneLoader.showAd = false;
        SceneLoader.tapToStart = false;
        SceneManager.LoadScene("Championship_scene");

    }

    public CampaignScreenStatus GetState()
    {
        // Panels are checked in this order and the first active one wins; if none is active,
        // TeamSelection is returned.
        if (teamSelection.activeSelf)
        {
            return CampaignScreenStatus.TeamSelection;
        }
        else if (campaignSelection.activeSelf)
        {
            return CampaignScreenStatus.CampaignSelection;
        }
        else if (eliminations.activeSelf)
        {
            return CampaignScreenStatus.Elimination;
        }
        else if (playOffs.activeSelf)
        {
            return CampaignScreenStatus.PlayOffs;
        }

        return CampaignScreenStatus.TeamSelection;
    }

    public void DifficultyChanged()
    {
        int value = difficultyOption.index;

       

        // Exactly one scroll view is shown when the index is within range; for an index of 2, only
        // scrollViews[2] is active.
        for (int i = 0; i < scrollViews.Count; i++)
        {
            

            if (i == value)
            {
                scrollViews[i].SetActive(true);
            }
            else
            {
                scrollViews[i].SetActive(false);
            }
        }
        Debug.Log(value);
        // Stored one higher than the index, the reverse of the conversion made when the option is
        // loaded.
        BSGameplaySettings.campaign_difficulty_level = value + 1;
    }
}
