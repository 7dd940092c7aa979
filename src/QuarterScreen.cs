/*
 * Drives the scene shown between quarters of a match with two players per side. Start loads the
 * team and player configs and takes the game's stats trackers, or builds a preset debug match. It
 * picks the opponent's next pair and fills the quarter and halftime/final recaps with logos, names
 * and scores. It then chooses a panel from the quarter just finished. Halftime and a decided final
 * add MVP cards, and the final also grants difficulty-based rewards and may ask for a rating.
 * HalfTimeFinalHide either leaves the scene after a final or swaps to the quarter panel, and a
 * Facebook region can capture and post a screenshot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class QuarterScreen : MonoBehaviour
{
    /// <summary>
    /// Static, so it survives scene loads. Starting at 2 means the first finished game already
    /// passes the &gt; 2 check in Start and can prompt for a rating. After the prompt it resets to
    /// 0, so the next prompt needs three more games (1, 2, 3).
    /// </summary>
    public static int  numberOfGameFinished = 2;

    public Animator quarterPanel;
    public Animator halftimePanel;

    public QuarterRecap quarterRecap;
    public HalfTimeFinalRecap halftimefinalrecap;

    public bool isShown;

    public System.Action hideCallback;

    public TeamStatsTracker teamA;
    public TeamStatsTracker teamB;

    /// <summary>
    /// Overall scores captured once in Start; HalfTimeFinalHide and UpdateFBFeedStrings compare
    /// these snapshots rather than live tracker totals.
    /// </summary>
    public int scoreA;
    public int scoreB;


    public GameObject ChooseSubs;

    /// <summary>
    /// Always true, so every branch guarded by !IsRemoveAds is skipped, and ShowEndGameBonusRequest
    /// returns at once.
    /// </summary>
    public bool IsRemoveAds
    {
        get
        {
            return true;
        }
    }


    /// <summary>
    /// Court avatars: Start gives player1 and player2 team A, and player3 and player4 team B.
    /// </summary>
    public QUAVITIATeamPlayer player1 = null;
    public QUAVITIATeamPlayer player2 = null;
    public QUAVITIATeamPlayer player3 = null;
    public QUAVITIATeamPlayer player4 = null;
    public PlayerRosterContoller playerRosterController = null;

    private PlayerConfig playerConfig;
    private TeamConfig teamConfig;
    private BasketballTeam team1;
    private BasketballTeam team2;

    /// <summary>
    /// Starts Facebook SDK setup before Start runs; OnHideUnity is passed as the SDK's hook for
    /// when its own UI covers the game.
    /// </summary>
    void Awake()
    {
        // Initialize the Facebook SDK
        FB.Init(SetInit, OnHideUnity, null);
    }

    private void SetInit()
    {
        if (FB.IsLoggedIn)
        {
        }
    }

    /// <summary>
    /// Freezes game time while the SDK reports the game hidden. It resumes at timeScale 1 when the
    /// game is shown again, not at any earlier value.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Both configs must load as the cast types; a failed cast leaves null, and the later
        // lookups in Start depend on them.
        teamConfig = Resources.Load("Teams/Teams") as TeamConfig;
        playerConfig = Resources.Load("Players/Players") as PlayerConfig;

        // Every substitution reported by the roster controller re-runs ReloadPlayers, so the recap
        // names follow the new lineup.
        playerRosterController.OnSubstitute += ReloadPlayers;

        // Debug mode builds fresh, empty trackers and a fixed matchup: the first two players of
        // each of two preset teams. This lets the scene run without a played match. Otherwise it
        // uses the live trackers kept by BSGameManager.
        if (isDebug)
        {
            teamA = new TeamStatsTracker();
            teamB = new TeamStatsTracker();

            BasketPlayer p1 = playerConfig.GetPlayersOfTeam(Teams.Purefoods)[0];

            BasketPlayer p2 = playerConfig.GetPlayersOfTeam(Teams.Purefoods)[1];

            BasketPlayer p3 = playerConfig.GetPlayersOfTeam(Teams.Ginebra)[0];

            BasketPlayer p4 = playerConfig.GetPlayersOfTeam(Teams.Ginebra)[1];

            TeamPlayerSelectionManager.Instance.SetTeam1(teamConfig.GetTeam(Teams.Purefoods), p1, p2);
            TeamPlayerSelectionManager.Instance.SetTeam2(teamConfig.GetTeam(Teams.Ginebra), p3, p4);
        }
        else
        {
            teamA = BSGameManager.teamAStats;
            teamB = BSGameManager.teamBStats; 
        }

        // Without a team selection, the trackers fall back to the same preset pair that debug mode
        // uses.
        if (TeamPlayerSelectionManager.Instance.Team1 != null)
        {
            teamA.SetTeam(TeamPlayerSelectionManager.Instance.Team1.TeamID);
            teamB.SetTeam(TeamPlayerSelectionManager.Instance.Team2.TeamID);
        }
        else
        {
            teamA.SetTeam(Teams.Purefoods);
            teamB.SetTeam(Teams.Ginebra);
        }



      
          
            // Picks the pool for the opponent's next two players. When the finished quarter
            // (quarter - 1) is 1, or 4 or later, the pool is the team's lineup; otherwise it is
            // the team's active players. For example, quarter = 3 means quarter 2 just finished,
            // so the active players are used. Campaign mode reads both pools by the current
            // conference and leaves the pool null when there is no conference data.
            List<BasketPlayer> team2Players=null; 

            if(ScreenManagerSingleton.Instance.isOnCampaignMode)
            {
                ConferenceData conData = CampaignManager.instance.GetCurrentConferenceData();
                if(conData!=null)
                {
                    if (BSGameManager.quarter - 1 == 1 || BSGameManager.quarter-1 >= 4)
                    {
                        team2Players = playerConfig.GetLineupInConference(TeamPlayerSelectionManager.Instance.Team2.TeamID, conData.conference,false);
                    }
                    else
                    {
                        team2Players = playerConfig.GetActivePlayersOfTeamInConference(TeamPlayerSelectionManager.Instance.Team2.TeamID, conData.conference);
                    }
                }

            }
            else
            {
                if (BSGameManager.quarter - 1 == 1 || BSGameManager.quarter - 1 >= 4)
                {
                    team2Players = playerConfig.GetLineup(TeamPlayerSelectionManager.Instance.Team2.TeamID, false);
                }
                else
                {
                    team2Players = playerConfig.GetActivePlayersOfTeam(TeamPlayerSelectionManager.Instance.Team2.TeamID);
                }
            }


            


            // The pool is shuffled in place, and its first two entries become the opponents' pair.
            // A pool of one replaces only Team2Player1, and an empty or null pool keeps the
            // previous pair.
            if (team2Players != null)
            {
                team2Players.Shuffle();
                if(team2Players.Count>0)
                    TeamPlayerSelectionManager.Instance.Team2Player1 = team2Players[0];

                if (team2Players.Count>1)
                    TeamPlayerSelectionManager.Instance.Team2Player2 = team2Players[1];
            }




        // team1 and team2 hold display config (logo, name) for the tracked teams, while teamA and
        // teamB hold the stats.
        team1 = teamConfig.GetTeam(teamA.GetTeam());
        team2 = teamConfig.GetTeam(teamB.GetTeam());

        player1.TeamChanged(teamA.GetTeam(),true,false);
        player2.TeamChanged(teamA.GetTeam(), true, false);
        player3.TeamChanged(teamB.GetTeam(), true, false);
        player4.TeamChanged(teamB.GetTeam(), true, false);

        scoreA = teamA.GetOverallScore();
        scoreB = teamB.GetOverallScore();

        // Each logo is loaded once and shared between the quarter recap and the halftime/final
        // recap.
        quarterRecap.homeLogo.sprite = Resources.Load<Sprite>(team1.logoLocation);
        quarterRecap.awayLogo.sprite = Resources.Load<Sprite>(team2.logoLocation);

        halftimefinalrecap.homeLogo.sprite = quarterRecap.homeLogo.sprite;
        halftimefinalrecap.awayLogo.sprite = quarterRecap.awayLogo.sprite;

        quarterRecap.HomeScore.text = scoreA + string.Empty;
        quarterRecap.AwayText.text = scoreB + string.Empty;

        halftimefinalrecap.homeScore.text = scoreA + string.Empty;
        halftimefinalrecap.awayScore.text = scoreB + string.Empty;

        halftimefinalrecap.homeName.text = team1.displayName;
        halftimefinalrecap.awayName.text = team2.displayName;


        // GetQuarterScore takes a 1-based quarter number, filling the 0-based slots; only four
        // slots are filled.
        halftimefinalrecap.homeQuarterScores[0].text = teamA.GetQuarterScore(1) + string.Empty;
        halftimefinalrecap.homeQuarterScores[1].text = teamA.GetQuarterScore(2) + string.Empty;
        halftimefinalrecap.homeQuarterScores[2].text = teamA.GetQuarterScore(3) + string.Empty;
        halftimefinalrecap.homeQuarterScores[3].text = teamA.GetQuarterScore(4) + string.Empty;

        halftimefinalrecap.awayQuarterScores[0].text = teamB.GetQuarterScore(1) + string.Empty;
        halftimefinalrecap.awayQuarterScores[1].text = teamB.GetQuarterScore(2) + string.Empty;
        halftimefinalrecap.awayQuarterScores[2].text = teamB.GetQuarterScore(3) + string.Empty;
        halftimefinalrecap.awayQuarterScores[3].text = teamB.GetQuarterScore(4) + string.Empty;

        halftimefinalrecap.homeTotalScore.text = scoreA + string.Empty;
        halftimefinalrecap.awayTotalScore.text = scoreB + string.Empty;

        // ShowQuarterScreen uses only the quarter argument.
        ShowQuarterScreen(teamA.GetTeam(), scoreA, teamB.GetTeam(), scoreB, BSGameManager.quarter);

        // Runs after the opponent pair is picked, so the recap shows the new names.
        ReloadPlayers();

        // Chooses the panel from q = quarter - 1 and Game_Quarter_Index. Halftime is when q equals
        // half of that index (integer division, so 5 gives 2). The final is only when q has
        // reached the index and the score is not tied; otherwise the plain quarter panel shows.
        // With an index of 4, q = 2 is halftime, q = 4 at 80-75 is the final, and q = 4 at 80-80
        // shows the quarter panel.
        if (BSGameManager.quarter-1 == BSGameplaySettings.Game_Quarter_Index/2 || (BSGameManager.quarter-1 >= BSGameplaySettings.Game_Quarter_Index && scoreA != scoreB))
        {
            ShowMVPs();
            if (BSGameManager.quarter-1 == BSGameplaySettings.Game_Quarter_Index/2)
            {
                if(!IsRemoveAds)
                IronSourceManager.Instance.ShowInterstitial("halftime");

                // Halftime is the only path here that calls ChangeCourt.
                BSGameManager.ChangeCourt();
                halftimefinalrecap.HalftimeLogo.SetActive(true); halftimePanel.SetTrigger("startShow");
            }
            else
            {
                if (!IsRemoveAds)
                    IronSourceManager.Instance.ShowInterstitial("endgame");

                // Final-game path: tour unlock, base rewards, the bonus-video offer and the rating
                // check all run before the panel's show trigger.
                TourManager.UnlockTour(TourArea.first_game);
                EndGameReward();
                ShowEndGameBonusRequest();
                halftimefinalrecap.FinalLogo.SetActive(true);
                numberOfGameFinished++;
                // Prompts only players who have not rated. ShowRateGame sets HadRatedGame to 1,
                // which stops the prompt for good, while LATER leaves it at 0.
                if (SaveCore.PlayerSaveData.HadRatedGame == 0 && numberOfGameFinished>2)
                {
                    ShowRateGameRequest();
                    numberOfGameFinished = 0;
                }
                halftimePanel.SetTrigger("startShow"); 
            }

        }
        else { quarterPanel.SetTrigger("startShow"); AvatarLineup.instance.ShowActiveLineup(); }
    }

    /// <summary>
    /// Runs CheckPlaylist once, on the first frame. The flag is set before the check, so if the
    /// controller is not ready then, the playlist stays as it was.
    /// </summary>
    public void Update()
    {
        if (!isPlaylistChecked)
        {
            isPlaylistChecked = true;
            CheckPlaylist();
        }
    }

    /// <summary>
    /// Set in the Inspector to run the scene with the preset debug matchup.
    /// </summary>
    [SerializeField]
    private bool isDebug;
    private bool isPlaylistChecked;
    public void CheckPlaylist()
    {
        // Switches music by mode: single games and campaign each have a named playlist, and any
        // other mode keeps the current one.
        var playlistController = DarkTonic.MasterAudio.MasterAudio.OnlyPlaylistController;
        if (playlistController.ControllerIsReady)
        {
            if (ScreenManagerSingleton.Instance.isOnPlaySingleGame)
            {
                DarkTonic.MasterAudio.MasterAudio.ChangePlaylistByName("Liga", true);
            }
            else if (ScreenManagerSingleton.Instance.isOnCampaignMode)
            {
                DarkTonic.MasterAudio.MasterAudio.ChangePlaylistByName("LigaNgMgaBida", true);
            }
        }
    }

    /// <summary>
    /// LATER is wired to RemindMeLater and RATE NOW! to ShowRateGame; both report the answer to
    /// analytics.
    /// </summary>
    private void ShowRateGameRequest()
    {
        ModalPanel.Show("HOW ARE YOU LIKING THE GAME? TELL US WHAT YOU THINK"
            , null
            , RemindMeLater
            , ShowRateGame
            , null
            , "LATER"
            , "RATE NOW!"
            , null, "RATE THE GAME");
    }

    private void ShowRateGame()
    {
        // Marks the game as rated before opening the store listing, so the prompt does not return.
        SaveCore.PlayerSaveData.HadRatedGame = 1;
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.slamgame");
        AnalyticsManager.instance.RatingsTapped("Yes");
    }
    private void RemindMeLater()
    {
        AnalyticsManager.instance.RatingsTapped("No");
    }

    /// <summary>
    /// Offers the video only when a rewarded video for the doublereward placement is ready.
    /// </summary>
    private void ShowEndGameBonusRequest()
    {
        if (IsRemoveAds)
        {
            return;
        }

        if (IronSourceManager.Instance.IsRewardedVideoAvailable("doublereward"))
        {
            ModalPanel.Show("DOUBLE YOUR COINS?"
                , RewardConfig.instance.coinReward.image.LoadAsSprite()
                , ShowEndGameAds
                , null
                , null
                , "WATCH VIDEO"
                , "CANCEL"
                , null, "BONUS REWARD");
        }

    }

    /// <summary>
    /// Playlists stay muted until the video's completion callback, which unmutes them and grants
    /// the bonus.
    /// </summary>
    private void ShowEndGameAds()
    {
        DarkTonic.MasterAudio.MasterAudio.MuteAllPlaylists();
        IronSourceManager.Instance.ShowRewardedVideo(() =>
        {
            DarkTonic.MasterAudio.MasterAudio.UnmuteAllPlaylists();
            EndGameBonusReward();
        }, "doublereward");
    }

    /// <summary>
    /// Mirrors EndGameReward: win or loss is decided by overall score, with one code per difficulty
    /// from 1 to 4, and any other difficulty grants nothing. A tie counts as a loss, though Start
    /// reaches the final path only on a non-tie.
    /// </summary>
    private void EndGameBonusReward()
    {
        bool isWin = teamA.GetOverallScore() > teamB.GetOverallScore();
        int difficulty = BSGameplaySettings.GetDifficulty;

        if (isWin)
        {
            if (difficulty == 1)
            {
                UserModel.instance.RewardViaCode("rookie_win_bonus");
            }
            else if (difficulty == 2)
            {
                UserModel.instance.RewardViaCode("veteran_win_bonus");
            }
            else if (difficulty == 3)
            {
                UserModel.instance.RewardViaCode("legend_win_bonus");
            }
            else if (difficulty == 4)
            {
                UserModel.instance.RewardViaCode("hardcore_win_bonus");
            }
        }
        else
        {
            if (difficulty == 1)
            {
                UserModel.instance.RewardViaCode("rookie_lose_bonus");
            }
            else if (difficulty == 2)
            {
                UserModel.instance.RewardViaCode("veteran_lose_bonus");
            }
            else if (difficulty == 3)
            {
                UserModel.instance.RewardViaCode("legend_lose_bonus");
            }
            else if (difficulty == 4)
            {
                UserModel.instance.RewardViaCode("hardcore_lose_bonus");
            }
        }
    }

    /// <summary>
    /// Grants the base result reward and, for wins, unlocks the matching difficulty achievement;
    /// losses unlock nothing. Example: a win at difficulty 3 unlocks WinvsLegend and rewards
    /// legend_win.
    /// </summary>
    private void EndGameReward()
    {
        bool isWin = teamA.GetOverallScore() > teamB.GetOverallScore();
        int difficulty = BSGameplaySettings.GetDifficulty;

        if (isWin)
        {
            if (difficulty == 1)
            {
                CloudOnce.Achievements.WinvsRookie.Unlock();
                UserModel.instance.RewardViaCode("rookie_win");
            }
            else if (difficulty == 2)
            {
                CloudOnce.Achievements.WinvsVeteran.Unlock();
                UserModel.instance.RewardViaCode("veteran_win");
            }
            else if (difficulty == 3)
            {
                CloudOnce.Achievements.WinvsLegend.Unlock();
                UserModel.instance.RewardViaCode("legend_win");
            }
            else if (difficulty == 4)
            {
                CloudOnce.Achievements.WinvsHardcore.Unlock();
                UserModel.instance.RewardViaCode("hardcore_win");
            }
        }
        else
        {
            if (difficulty == 1)
            {
                UserModel.instance.RewardViaCode("rookie_lose");
            }
            else if (difficulty == 2)
            {
                UserModel.instance.RewardViaCode("veteran_lose");
            }
            else if (difficulty == 3)
            {
                UserModel.instance.RewardViaCode("legend_lose");
            }
            else if (difficulty == 4)
            {
                UserModel.instance.RewardViaCode("hardcore_lose");
            }
        }

        // Extra bonus when ThankYouAdsChecker records a watched ad; skipped while IsRemoveAds is
        // true.
        if (!IsRemoveAds&&ThankYouAdsChecker.hasWatchedAds)
        {
            UserModel.instance.RewardViaCode("thank_you_bonus");
        }
    }

    /// <summary>
    /// Fills both MVP cards from each tracker's GetMVP stats, looking up the player by ID in the
    /// player config. The Debug.Log calls trace only the home lookup.
    /// </summary>
    public void ShowMVPs()
    {
        PlayerStatsTracker teamAMVPStats = teamA.GetMVP();
        Debug.Log(teamA.GetTeam());
        BasketPlayer teamAMVP = playerConfig.GetPlayer(teamAMVPStats.GetID());
        Debug.Log(teamAMVP.getTeamPlayerData(teamA.GetTeam()));
        Debug.Log(teamAMVP.getTeamPlayerData(teamA.GetTeam()).portraitLocation);

        halftimefinalrecap.homePlayerName.text = teamAMVP.formatedName;
        // Players whose currentIndex is 1000000 or more get the default portrait instead of a
        // team-specific one.
        if (teamAMVP.currentIndex >= 1000000)
        {
            halftimefinalrecap.homeMVP.sprite = Resources.Load<Sprite>("portraits/defaultpic");
        }
        else
        {
            halftimefinalrecap.homeMVP.sprite = Resources.Load<Sprite>(teamAMVP.getTeamPlayerData(teamA.GetTeam()).portraitLocation);
        }
        // fieldGoalPercentage is a fraction: 0.456 becomes RoundToInt(45.6) = 46, shown as 46%.
        halftimefinalrecap.homeFGs.text = Mathf.RoundToInt(teamAMVPStats.fieldGoalPercentage * 100) + "%";
        halftimefinalrecap.home3pts.text = teamAMVPStats.threePointsScored + "";
        halftimefinalrecap.homeDunks.text = teamAMVPStats.dunksSuccess + "";
        halftimefinalrecap.homePTS.text = teamAMVPStats.score + "";
        halftimefinalrecap.homeAssist.text = teamAMVPStats.assist + "";
        halftimefinalrecap.homeSteal.text = teamAMVPStats.stealSuccess + "";
        halftimefinalrecap.homeBlocks.text = teamAMVPStats.blockSuccess + "";
        halftimefinalrecap.homeRebound.text = teamAMVPStats.reboundSuccess + "";

        PlayerStatsTracker teamBMVPStats = teamB.GetMVP();
        BasketPlayer teamBMVP = playerConfig.GetPlayer(teamBMVPStats.GetID());

        halftimefinalrecap.awayPlayerName.text = teamBMVP.formatedName;
        if (teamBMVP.currentIndex >= 1000000)
        {
            halftimefinalrecap.awayMVP.sprite = Resources.Load<Sprite>("portraits/defaultpic");
        }
        else
        {
            halftimefinalrecap.awayMVP.sprite = Resources.Load<Sprite>(teamBMVP.getTeamPlayerData(teamB.GetTeam()).portraitLocation);
        }

        halftimefinalrecap.awayFGs.text = Mathf.RoundToInt(teamBMVPStats.fieldGoalPercentage * 100) + "%";
        halftimefinalrecap.away3pts.text = teamBMVPStats.threePointsScored + "";
        halftimefinalrecap.awayDunks.text = teamBMVPStats.dunksSuccess + "";
        halftimefinalrecap.awayPTS.text = teamBMVPStats.score + "";
        halftimefinalrecap.awayAssist.text = teamBMVPStats.assist + "";
        halftimefinalrecap.awaySteal.text = teamBMVPStats.stealSuccess + "";
        halftimefinalrecap.awayBlocks.text = teamBMVPStats.blockSuccess + "";
        halftimefinalrecap.awayRebound.text = teamBMVPStats.reboundSuccess + "";

		// Hands both MVPs to the avatar lineup after the card text is set.
		AvatarLineup.instance.ShowLineupMVP(teamAMVP, teamBMVP);
    }

    /// <summary>
    /// Reads the four current selections on every call, so it serves both Start and the
    /// OnSubstitute event.
    /// </summary>
    public void ReloadPlayers()
    {
        var manager = TeamPlayerSelectionManager.Instance;
        quarterRecap.homePlayer1Text.text = manager.Team1Player1.formatedName;
        quarterRecap.homePlayer2Text.text = manager.Team1Player2.formatedName;
        quarterRecap.awayPlayer1Text.text = manager.Team2Player1.formatedName;
        quarterRecap.awayPlayer2Text.text = manager.Team2Player2.formatedName;
    }

    /// <summary>
    /// Shows the substitution panel; HidePlayerRoster below hides it again.
    /// </summary>
    public void ShowPlayerRoster()
    {
        ChooseSubs.SetActive(true);
    }
    public void HidePlayerRoster()
    {
        ChooseSubs.SetActive(false);
    }


    /// <summary>
    /// Does nothing while the share button is hidden. ShareOnFacebook hides it until a login or
    /// post callback shows it again, so this cannot leave the scene mid-share.
    /// </summary>
    public void HalfTimeFinalHide()
    {
        if (!FBButton.gameObject.activeSelf)
        {
            return;
        }

        // Same final-game test as Start, using the scores captured there. Campaign mode stores
        // live tracker totals in a new MatchInfo, other modes clear matchInfo, and both load
        // ScreenTest. Otherwise the halftime panel gives way to the quarter panel.
        if (BSGameManager.quarter-1>=BSGameplaySettings.Game_Quarter_Index && scoreA!=scoreB)
        {
            if (ScreenManagerSingleton.Instance.isOnCampaignMode)
            {
                MatchInfo matchInfo = new MatchInfo();
                matchInfo.teamAScore = BSGameManager.teamAStats.GetOverallScore();
                matchInfo.teamBScore = BSGameManager.teamBStats.GetOverallScore();
                CampaignManager.instance.matchInfo = matchInfo;
                SceneLoader.LoadScene("ScreenTest");
            }
            else
            {
                CampaignManager.instance.matchInfo = null;
                SceneLoader.LoadScene("ScreenTest");
            }
        }
        else
        {
            halftimePanel.SetTrigger("startHide");
            quarterPanel.SetTrigger("startShow"); AvatarLineup.instance.ShowActiveLineup();
        }
    }

    /// <summary>
    /// Leaves for the Test_101 scene.
    /// </summary>
    public void Hide()
    {
        SceneLoader.LoadScene("Test_101");
    }

    /// <summary>
    /// The other arguments are ignored; the recap receives quarter - 1, the quarter just finished.
    /// </summary>
    public void ShowQuarterScreen(Teams homeTeam, int homeScore, Teams awayTeam, int awayScore, int quarter)
    {
        quarterRecap.UpdateInfo(quarter-1);
    }

    #region --- Facebook

    /// <summary>
    /// Also serves as the busy sign for sharing: it is hidden while a share is under way.
    /// </summary>
    public UnityEngine.UI.Button FBButton;

    /// <summary>
    /// Stops ShareScreenshot from starting a second capture while one is running.
    /// </summary>
    bool isProcessing = false;

    /// <summary>
    /// Hides the share button first. It then shares at once if logged in, or logs in with publish
    /// permission and continues in OnSSLoginComplete.
    /// </summary>
    public void ShareOnFacebook()
    {
        FBButton.gameObject.SetActive(false);

        if (FB.IsLoggedIn)
        {
            StartCoroutine(ShareScreenshot());
        }
        else
        {
            // Login to share screenshot
            FB.LogInWithPublishPermissions(new List<string> { "publish_actions" }, OnSSLoginComplete);
        }
    }
    /// <summary>
    /// An error or an unfinished login puts the button back; only a completed login goes on to the
    /// capture.
    /// </summary>
    public void OnSSLoginComplete(IResult result)
    {
        if (result.Error != null)
        {
            UnityEngine.Debug.Log(result.Error);
            FBButton.gameObject.SetActive(true);
        }
        else if (FB.IsLoggedIn)
        {
            StartCoroutine(ShareScreenshot());
        }
        else
        {
            FBButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Waits for end of frame so the screen is fully rendered, then copies it into an RGB24 texture
    /// and encodes it as PNG. It saves a copy named by local time, to the second, under
    /// persistentDataPath and posts the bytes to me/photos. isProcessing covers the capture and the
    /// FB.API call; the upload result arrives later in ShareScreenShotCallback.
    /// </summary>
    private IEnumerator ShareScreenshot()
    {
        if (!isProcessing)
        {
            isProcessing = true;


            // Wait till the last possible moment before screen rendering to hide the UI
            yield return new WaitForEndOfFrame();

            // ----- Screenshot code

            // Create a texture the size of the screen, RGB24 format
            var width = Screen.width;
            var height = Screen.height;
            var tex = new Texture2D(width, height, TextureFormat.RGB24, true);

            // Read screen contents into the texture
            tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            tex.Apply();

            byte[] dataToSave = tex.EncodeToPNG();
            // The PNG bytes are already in dataToSave, so the texture can be destroyed before
            // saving and uploading.
            Destroy(tex);

            // ----- Save our image

            // Create a file name for it sort of unique
            string destination = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");

            // Save screenshot
            File.WriteAllBytes(destination, dataToSave);

            // -----  Upload to Facebook

            WWWForm wwwForm = new WWWForm();
            wwwForm.AddBinaryData("image", dataToSave, "Screenshot.png");

            FB.API("me/photos", HttpMethod.POST, ShareScreenShotCallback, wwwForm);

            isProcessing = false;

        }
    }

    /// <summary>
    /// Either outcome shows the share button again, which also lets HalfTimeFinalHide run, then
    /// opens a result modal.
    /// </summary>
    private void ShareScreenShotCallback(IResult result)
    {
        if (result.Error != null)
        {
            FBButton.gameObject.SetActive(true);
            ModalPanel.Show("SCREENSHOT HAS NOT BEEN POSTED TO YOUR WALL"
                , null
                , null
                , null
                , null
                , "OK"
                , null
                , null, "ERROR");
        }
        else
        {
            FBButton.gameObject.SetActive(true);
            ModalPanel.Show("SCREENSHOT HAS BEEN POSTED TO YOUR WALL SUCCESSFULLY"
                , null
                , null
                , null
                , null
                , "OK"
                , null
                , null, "SUCCESS");
        }
    }

    private bool adLoaded = true;
    private bool IncludeFeedProperties;

    /// <summary>
    /// Builds the post text from the captured scores. A decided final gives a WON or LOST line with
    /// both team names, team 1's score first (80 to 75, say); anything else gives a halftime line.
    /// Only the halftime branch changes FeedLinkName.
    /// </summary>
    private void UpdateFBFeedStrings()
    {
        if (BSGameManager.quarter-1 >= BSGameplaySettings.Game_Quarter_Index && scoreA!=scoreB)
        {

            if (scoreA > scoreB)
            {
                FeedLinkDescription = string.Format("I played {0} and WON against {1} with the final score of {2} to {3}!."
                    , TeamPlayerSelectionManager.Instance.Team1.displayName
                    , TeamPlayerSelectionManager.Instance.Team2.displayName
                    , scoreA + string.Empty
                    , scoreB + string.Empty
                    );
                FeedLinkCaption = "Experience the same thrill in QUAVITIA Philippine Slam! The first official game of the QUAVITIA.";
            }
            else
            {
                FeedLinkDescription = string.Format("I played {0} and LOST against {1} with the final score of {2} to {3}!."
                    , TeamPlayerSelectionManager.Instance.Team1.displayName
                    , TeamPlayerSelectionManager.Instance.Team2.displayName
                    , scoreA + string.Empty
                    , scoreB + string.Empty
                    );
                FeedLinkCaption = "Experience the same thrill in QUAVITIA Philippine Slam! The first official game of the QUAVITIA.";
            }
        }
        else
        {
            FeedLinkName = "QUAVITIA Slam! Halftime!";

          
                FeedLinkDescription = string.Format("Its Halftime and I'm playing {0} against {1}. "
                , TeamPlayerSelectionManager.Instance.Team1.displayName
                , TeamPlayerSelectionManager.Instance.Team2.displayName
                );
            FeedLinkCaption = "Experience the same thrill in QUAVITIA Philippine Slam! The first official game of the QUAVITIA.";
        }
    }

    /// <summary>
    /// Default feed values; UpdateFBFeedStrings overwrites the description and caption, and at
    /// halftime the name.
    /// </summary>
    private string FeedToId = string.Empty;
    private string FeedLink = "www.slamgame.example";
    private string FeedLinkName = "QUAVITIA Philippine Slam";
    private string FeedLinkCaption = "Download QUAVITIA Philippine Slam!";

    private string FeedLinkDescription = "QUAVITIA Philippine Slam! is the Official mobile game of the QUAVITIA!";
    private string FeedPicture = "http://www.gamestudio.example/shareimg.png";
    private string FeedMediaSource = string.Empty;
    private string FeedActionName = string.Empty;
    private string FeedActionLink = string.Empty;
    private string FeedReference = string.Empty;
    private Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]>();



    /// <summary>
    /// Refreshes the feed strings and picks up FeedProperties only when IncludeFeedProperties is
    /// true.
    /// </summary>
    private void CallFBFeed()
    {
        UpdateFBFeedStrings();

        Dictionary<string, string[]> feedProperties = null;
        if (IncludeFeedProperties)
        {
            feedProperties = FeedProperties;
        }
    }

    protected void Callback(IResult result)
    {

    }

    /// <summary>
    /// Read-permission login whose callback goes on to CallFBFeed only when the login succeeded.
    /// </summary>
    private void CallFBLogin()
    {
        FB.LogInWithReadPermissions(new List<string>() { "public_profile", "email", "user_friends" }, LoginCallback);
    }

    private void LoginCallback(IResult result)
    {
        if (FB.IsLoggedIn)
        {
            CallFBFeed();
        }
    }
    #endregion


    #region Unity lifecycle

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    #endregion
}
