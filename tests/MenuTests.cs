/*
 * Drives the menu scenes as a player would: scenes are loaded, buttons are found by hierarchy path
 * and clicked through their onClick events, keys are pressed and carousels dragged. Frames or
 * seconds are then advanced before checking screens, static settings, saved prefs and played
 * sounds. Several facts call Restart and reopen the menu to show that a setting or a wipe reached
 * storage rather than staying only in memory. Singletons such as TeamPlayerSelectionManager and
 * ScreenManagerSingleton carry choices from one screen to the next and on into the match scene.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The menu scene's jobs (splash, main menu, versus, settings, modal, coin HUD, tour, avatar picker, team tile),
// each run from "ScreenTest" as the start builds it (the in-game settings from the match, "Test_101").
public class MenuTests : GameTest
{
	static void OpenMenu()
	{
		// Cleared before the load so the scene opens past the title. Two steps let its startup
		// finish.
		SceneLoader.tapToStart = false;
		Load("ScreenTest");
		Step(2);
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so the path must be on screen when it is
	/// clicked.
	/// </summary>
	static void Click(string path) { GameObject.Find(path).GetComponent<Button>().onClick.Invoke(); }

	/// <summary>
	/// One more frame runs after the release, so whatever reacts to the key going up has run before
	/// the next assert.
	/// </summary>
	static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		Step();
		Input.SetKey(key, false);
		Step();
	}

	static Transform Child(Transform parent, string name)
	{
		// Only direct children are searched, active or not. First throws when none has the name.
		return Enumerable.Range(0, parent.childCount).Select(parent.GetChild).First(c => c.name == name);
	}

	static OptionListButton Option(string path) { return GameObject.Find(path).GetComponent<OptionListButton>(); }

	/// <summary>
	/// Starts a drag, sets the normalized position (0 is the leftmost page), ends the drag, and
	/// gives the snap one second to settle and report its page.
	/// </summary>
	static void Drag(QUAVITIATeamRosterUpdater carousel, float position)
	{
		var snap = carousel.GetComponent<UIScrollSnap>();
		snap.BeginDrag();
		carousel.GetComponent<ScrollRect>().horizontalNormalizedPosition = position;
		snap.EndDrag();
		Run(1f);
	}

	[Fact]
	public void SplashShowsItsBannersInTurnThenTheTitle()
	{
		SceneLoader.tapToStart = false;
		Load("splash");
		Step();
		// Each banner shows for about 1.6 s in turn. After 4.8 s in all, the menu scene is active
		// with the title shown.
		var banners = Find<SplashScroller>().banners.Select(b => b.gameObject).ToArray();
		Assert.True(banners[0].activeSelf && !banners[1].activeSelf);
		Run(1.6f);
		Assert.True(!banners[0].activeSelf && banners[1].activeSelf && !banners[2].activeSelf);
		Run(3.2f);
		Assert.Equal("ScreenTest", SceneManager.GetActiveScene().name);
		Assert.True(Find<TitleScreen>().titleScreen.activeSelf);
	}

	[Fact]
	public void TitleTapOpensTheMenuWhichSlidesInAndOut()
	{
		Load("ScreenTest");
		Step(2);
		var main = Find<MainScreen>();
		// The first tap comes before the tap-to-start animation has finished and does nothing.
		// After AnimationDone, the same tap opens the menu and clears tapToStart.
		Click("TitleScreen/TapToStart");
		Step();
		Assert.True(Find<TitleScreen>().titleScreen.activeSelf);
		Find<TapToStartDone>().AnimationDone();
		Click("TitleScreen/TapToStart");
		Step();
		Assert.False(SceneLoader.tapToStart);
		Assert.True(main.mainScreen.activeSelf);
		// The panels start off screen beyond -900 and within 0.6 s rest at ±300, with credits at
		// 500,-300. Hiding sends them to ±1000 and the credits to 2000.
		Assert.True(main.leftPanel.localPosition.x < -900);
		Run(0.6f);
		Assert.Equal(new Vector3(-300, 0, 0), main.leftPanel.localPosition);
		Assert.Equal(new Vector3(300, 0, 0), main.rightPanel.localPosition);
		Assert.Equal(new Vector2(500, -300), main.creditsButton.GetComponent<RectTransform>().anchoredPosition);
		main.HideMainScreen();
		Run(0.6f);
		Assert.Equal(new Vector3(-1000, 0, 0), main.leftPanel.localPosition);
		Assert.Equal(new Vector3(1000, 0, 0), main.rightPanel.localPosition);
		Assert.Equal(new Vector2(2000, -300), main.creditsButton.GetComponent<RectTransform>().anchoredPosition);
	}

	[Fact]
	public void MainMenuButtonsReachVersusCampaignAndTrophyRoom()
	{
		OpenMenu();
		var main = Find<MainScreen>();
		var state = ScreenManagerSingleton.Instance;
		// The flags are set opposite to what Play Single Game must leave. It sets single game,
		// clears campaign, and on the first entry does not ask to load the last team.
		state.isOnPlaySingleGame = false;
		state.isOnCampaignMode = true;
		Click("PlaySingleGame");
		Assert.False(main.mainScreen.activeSelf);
		Assert.True(main.GetComponent<VersusScreen>().versusScreen.activeSelf);
		Assert.True(state.isOnPlaySingleGame && !state.isOnCampaignMode && !state.isLoadLastTeamAndPlayer);
		Step();
		Click("VersusScreen/Back");
		Assert.True(main.mainScreen.activeSelf);
		Click("PlaySingleGame");
		// Coming in a second time sets isLoadLastTeamAndPlayer.
		Assert.True(state.isLoadLastTeamAndPlayer);
		Click("VersusScreen/Back");

		Click("Campaign");
		Assert.False(main.mainScreen.activeSelf);
		Assert.True(main.GetComponent<CampaignScreen>().campaignScreen.activeSelf);
		Step();
		Click("CampaignBack");
		Assert.False(main.GetComponent<CampaignScreen>().campaignScreen.activeSelf);
		Assert.True(main.mainScreen.activeSelf);

		Click("TrophyRoom");
		Step();
		Assert.Equal("TrophiesMain", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void DeleteKeyWipesTheSavedProfile()
	{
		OpenMenu();
		// The earned coins are saved first. Delete then wipes the profile, so after the restart
		// coins are zero and the first-play flag is back.
		UserModel.instance.coins.Earn(500);
		UserModel.instance.SaveLocal();
		Press(KeyCode.Delete);
		Restart();
		Assert.Equal(0, UserModel.instance.coins.GetAmount());
		Assert.True(QUAVITIAPref.IsFirstPlay);
	}

	[Fact]
	public void VersusScreenPicksTeamsAndStartersAnnouncesAndPlays()
	{
		OpenMenu();
		Click("PlaySingleGame");
		Step();
		var versus = Find<VersusScreen>();
		var selection = TeamPlayerSelectionManager.Instance;
		Assert.Equal(Teams.Alaska, selection.Team1.TeamID);
		Assert.Equal(Teams.Ginebra, selection.Team2.TeamID);
		// Team two takes its players from this lineup reversed: entry zero becomes player two and
		// entry one becomes player one.
		var ginebra = PlayerConfig.instance.GetLineup(Teams.Ginebra, false);
		Assert.Equal(ginebra[0].currentIndex, selection.Team2Player2.currentIndex);
		Assert.Equal(ginebra[1].currentIndex, selection.Team2Player1.currentIndex);

		// Drag the first carousel to its first page: that team, its starters, the announcer, and hidden on the other side.
		var content = versus.team1Updater.GetComponent<QUAVITIATeamRosterController>().content;
		// The first active page's name parses to a Teams value, the team that dragging to position
		// 0 must pick.
		Teams picked = (Teams)System.Enum.Parse(typeof(Teams), Enumerable.Range(0, content.childCount).Select(content.GetChild).First(c => c.gameObject.activeSelf).name);
		Drag(versus.team1Updater, 0f);
		// The pick must bring that team's starters in lineup order, fade the first portrait fully
		// in, play the team's group sound, and hide the same team on the other carousel.
		Assert.Equal(picked, selection.Team1.TeamID);
		var starters = PlayerConfig.instance.GetLineup(picked, true);
		Assert.Equal(starters[0].currentIndex, selection.Team1Player1.currentIndex);
		Assert.Equal(starters[1].currentIndex, selection.Team1Player2.currentIndex);
		var portrait1 = versus.team1Updater.player1;
		Assert.Equal(starters[0].firstName + "\n" + starters[0].lastName, portrait1.txtName.text);
		Assert.Equal(1f, portrait1.GetComponent<CanvasGroup>().alpha);
		Assert.Contains(versus.team1Updater.GetComponent<QUAVITIATeamAnnouncer>().GetTeamGroupName(picked), MasterAudio.PlayedSounds);
		Assert.False(Child(versus.team2Updater.GetComponent<QUAVITIATeamRosterController>().content, picked.ToString()).gameObject.activeSelf);

		// Back and in again: the side is back on its default, and the same pick is announced, published and played.
		Click("VersusScreen/Back");
		Click("PlaySingleGame");
		Step();
		Assert.Equal(Teams.Alaska, selection.Team1.TeamID);
		MasterAudio.PlayedSounds.Clear();
		int pages = Enumerable.Range(0, content.childCount).Count(i => content.GetChild(i).gameObject.activeSelf);
		// The position is the team's index minus one over the gaps between active pages. With 5
		// pages and an index of 3, that gives 2 / 4 = 0.5.
		Drag(versus.team1Updater, (versus.team1Updater.GetComponent<QUAVITIATeamRosterController>().GetIndexByTeam(picked) - 1) / (float)(pages - 1));
		Assert.Equal(picked, selection.Team1.TeamID);
		Assert.Equal(starters[0].currentIndex, selection.Team1Player1.currentIndex);
		Assert.Contains(versus.team1Updater.GetComponent<QUAVITIATeamAnnouncer>().GetTeamGroupName(picked), MasterAudio.PlayedSounds);

		// Play loads the match scene at quarter one with the pick still set.
		Click("VersusScreen/Play");
		Step();
		Assert.Equal("Test_101", SceneManager.GetActiveScene().name);
		Assert.Equal(1, BSGameManager.quarter);
		Assert.Equal(picked, TeamPlayerSelectionManager.Instance.Team1.TeamID);
	}

	[Fact]
	public void PlayerDetailsShowTheStealRating()
	{
		OpenMenu();
		Click("PlaySingleGame");
		Step();
		var portrait = Find<VersusScreen>().team1Updater.player1;
		Child(portrait.transform, "Info").GetComponent<Button>().onClick.Invoke();
		var player = portrait.CurrentPlayer;
		// Steal and dribble differ for this player, so the check would catch the two labels being
		// swapped.
		Assert.NotEqual(player.dribble, player.steal);
		Assert.Equal(player.steal.ToString(), portrait.details.steal.text);
		Assert.Equal(player.dribble.ToString(), portrait.details.drible.text);
	}

	[Fact]
	public void SettingsChangesSurviveContinueReopeningAndARestart()
	{
		OpenMenu();
		Click("SettingsButton");
		var settings = SettingsPanel.Instance();
		Assert.True(settings.settingsPanelObject.activeSelf);
		Assert.False(Find<AvatarLineup>().lineupCamera.activeSelf);
		// One step right on difficulty and quarter length and one left on graphics. Continue
		// closes the panel and brings back the lineup camera that opening the panel hid.
		settings.difficultyOption.rightButton.onClick.Invoke();
		settings.quarterLengthOption.rightButton.onClick.Invoke();
		settings.graphicOption.leftButton.onClick.Invoke();
		settings.musicSlider.value = 5f;
		Click("SettingsWindow/Continue");
		Assert.False(settings.settingsPanelObject.activeSelf);
		Assert.True(Find<AvatarLineup>().lineupCamera.activeSelf);
		Click("SettingsButton");
		Assert.Equal("veteran", settings.difficultyOption.text.text);
		Click("SettingsWindow/Continue");

		Restart();
		OpenMenu();
		// After the restart the statics come back from storage: difficulty 2, time index 1 and
		// graphics 0.5. The reopened panel shows the matching labels and a music volume of 5.
		Assert.Equal(2, BSGameplaySettings.difficulty_level);
		Assert.Equal(1, BSGameplaySettings.game_time_index);
		Assert.Equal(0.5f, BSGraphicsSettings.level);
		Click("SettingsButton");
		settings = SettingsPanel.Instance();
		Assert.Equal("veteran", settings.difficultyOption.text.text);
		Assert.Equal("2 MIN", settings.quarterLengthOption.text.text);
		Assert.Equal("MEDIUM", settings.graphicOption.text.text);
		Assert.Equal(5f, settings.musicSlider.value);
	}

	[Fact]
	public void LanguageChoiceSurvivesContinueAndSwitchesTheVoiceSet()
	{
		OpenMenu();
		var audio = Find<MasterAudioController>();
		// Taglish starts active. Choosing English and pressing Continue swaps which voice object
		// is active, and the choice survives a restart.
		Assert.True(audio.masterAudioTaglish.activeSelf && !audio.masterAudioEnglish.activeSelf);
		Click("SettingsButton");
		Click("Pregame/Language/Right");
		Assert.Equal("ENGLISH", Option("Pregame/Language").text.text);
		Click("SettingsWindow/Continue");
		Assert.Equal(LanguageType.ENGLISH, LanguageController.CurrentLanguage);
		Assert.True(!audio.masterAudioTaglish.activeSelf && audio.masterAudioEnglish.activeSelf);
		Restart();
		OpenMenu();
		Assert.True(Find<MasterAudioController>().masterAudioEnglish.activeSelf);
	}

	[Fact]
	public void OptionStepsClampAndQuickSettingsSaveAtOnce()
	{
		OpenMenu();
		var difficulty = Option("QuickSettings/Difficulty");
		// Steps clamp at both ends: on the first value the left button is not interactable, and on
		// the last value the right button is not. Five rights from rookie reach hardcore.
		Click("QuickSettings/Difficulty/Left");
		Assert.Equal("rookie", difficulty.text.text);
		Assert.False(difficulty.leftButton.interactable);
		for (int i = 0; i < 5; i++) Click("QuickSettings/Difficulty/Right");
		Assert.Equal("hardcore", difficulty.text.text);
		Assert.False(difficulty.rightButton.interactable);
		Click("QuickSettings/QuarterCount/Left");
		// Quick settings write prefs at once, with no Continue, under the difficultyLevel and
		// gameQuarterIndex keys.
		Assert.Equal(4, BSGameplaySettings.difficulty_level);
		Assert.Equal(2, BSGameplaySettings.Game_Quarter_Index);
		Assert.Equal(4, PlayerPrefs.GetInt("difficultyLevel", 0));
		Assert.Equal(2, PlayerPrefs.GetInt("gameQuarterIndex", 0));
	}

	[Fact]
	public void InGameSettingsKeepMatchRulesAndExitAsks()
	{
		SceneLoader.tapToStart = false;
		// Campaign mode is set here so the exit at the end can show that leaving the match clears
		// it.
		ScreenManagerSingleton.Instance.isOnCampaignMode = true;
		Load("Test_101");
		Step();
		Click("Pause");
		Click("DifficultyRow/Difficulty/Right");
		Assert.Equal(1, BSGameplaySettings.difficulty_level);
		Click("Ingame/Language/Right");
		Assert.Equal(LanguageType.ENGLISH, LanguageController.CurrentLanguage);
		Click("Ingame/Exit");
		// Exit asks through the modal, and No leaves the match running.
		Assert.Equal("Do you want to exit?", Find<ModalPanel>().question.text);
		Click("Panel/No");
		Click("SettingsWindow/Continue");
		var clock = Find<BSGameManager>().timeRemaining;
		// After Continue the clock keeps running for eight seconds while the match scene stays
		// loaded.
		Run(8f);
		Assert.Equal("Test_101", SceneManager.GetActiveScene().name);
		Assert.False(Find<SettingsPanel>().settingsPanelObject.activeSelf);
		Assert.True(Find<BSGameManager>().timeRemaining < clock);

		Click("Pause");
		Click("Ingame/Exit");
		Click("Panel/Yes");
		Step();
		// Yes returns to the menu scene and clears campaign mode, while the language chosen in
		// game is kept.
		Assert.Equal("ScreenTest", SceneManager.GetActiveScene().name);
		Assert.False(ScreenManagerSingleton.Instance.isOnCampaignMode);
		Assert.Equal(LanguageType.ENGLISH, LanguageController.CurrentLanguage);
	}

	[Fact]
	public void ModalAsksRunsActionsQueuesAndEscapeCloses()
	{
		OpenMenu();
		var modal = Find<ModalPanel>();
		int yes = 0, no = 0;
		// Besides the question, the two actions, the yes label, the header and the Coin icon, the
		// other arguments are null or empty. The no label then reads "NO" and the cancel button
		// stays hidden.
		ModalPanel.Show("Buy for 100 Coins?", null, () => yes++, () => no++, null, "BUY", null, null, "Store", "", "", IconizeButton.Coin);
		// A second request made while one is showing is queued rather than replacing it.
		ModalPanel.ShowSimple("Second");
		Assert.Equal("Store", modal.header.text);
		Assert.Equal("Buy for 100 Coins?", modal.question.text);
		Assert.Equal("BUY", modal.yesButton.GetComponentInChildren<Text>().text);
		Assert.Equal("NO", modal.noButton.GetComponentInChildren<Text>().text);
		Assert.False(modal.cancelButton.gameObject.activeSelf);
		// For the Coin choice only the second of the three icon objects is shown.
		Assert.Equal(new[] { false, true, false }, modal.iconButtons.Select(i => i.activeSelf).ToArray());
		// Yes runs its action once, and the queued simple question takes over with no No button.
		modal.yesButton.onClick.Invoke();
		Assert.Equal((1, 0), (yes, no));
		Assert.Equal("Second", modal.question.text);
		Assert.False(modal.noButton.gameObject.activeSelf);
		// Escape closes the modal without running the no action.
		Input.SetKey(KeyCode.Escape, true);
		Step();
		Assert.False(ModalPanel.IsActive());
		Assert.Equal((1, 0), (yes, no));
	}

	[Fact]
	public void BackKeyRunsTheTopMostBackActionAndQuitAsksFirst()
	{
		OpenMenu();
		var main = Find<MainScreen>();
		Click("PlaySingleGame");
		Step();
		SettingsPanel.Show();
		Step();
		// Escape closes the topmost screen first: the settings, then the versus screen back to the
		// main menu, with no question asked.
		Press(KeyCode.Escape);
		Assert.False(SettingsPanel.Instance().settingsPanelObject.activeSelf);
		Assert.True(main.GetComponent<VersusScreen>().versusScreen.activeSelf);
		Assert.False(ModalPanel.IsActive());
		Press(KeyCode.Escape);
		Assert.False(main.GetComponent<VersusScreen>().versusScreen.activeSelf);
		Assert.True(main.mainScreen.activeSelf);
		Assert.False(ModalPanel.IsActive());

		// On the main menu Escape asks to quit, and only Yes sets quitRequested.
		Press(KeyCode.Escape);
		Assert.True(ModalPanel.IsActive());
		Assert.Equal("Do you want to exit?", Find<ModalPanel>().question.text);
		Assert.False(Application.quitRequested);
		Click("Panel/Yes");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void CoinHudShowsEarnedCoinsThenHides()
	{
		OpenMenu();
		var hud = Find<UserPanel>();
		Assert.False(hud.mainPanel.activeSelf);
		// Earning shows the HUD. Coins are padded to seven digits with separators (1234 →
		// 0,001,234) and gems to four (5 → 0,005).
		UserModel.instance.coins.Earn(1234);
		UserModel.instance.gems.Earn(5);
		Assert.True(hud.mainPanel.activeSelf);
		Assert.Equal("0,001,234", hud.coinText.text);
		Assert.Equal("0,005", hud.gemText.text);
		// The HUD hides itself within 3.1 s.
		Run(3.1f);
		Assert.False(hud.mainPanel.activeSelf);
		// After an explicit Show, the HUD stays up past 3.1 s even though coins were earned.
		UserPanel.Show();
		UserModel.instance.coins.Earn(1);
		Run(3.1f);
		Assert.True(hud.mainPanel.activeSelf);
	}

	[Fact]
	public void TourArrowSitsOnItsButtonUntilClickedThenTheAreaIsDone()
	{
		OpenMenu();
		var button = GameObject.Find("SettingsButton").GetComponent<Button>();
		bool completed = false;
		// The spot needs no other area and has an arrow offset 80 up. After a frame the arrow is a
		// child of the button at that offset.
		TourManager.AddArrowSpawner(button, new TourSpot { area = TourArea.first_game, requiredAreas = new TourArea[0], onComplete = () => completed = true, arrowOffset = new Vector3(0, 80, 0) });
		Step();
		var arrow = button.GetComponentInChildren<ArrowPopup>();
		Assert.Equal(new Vector3(0, 80, 0), arrow.transform.localPosition);
		// Clicking the button removes the arrow, runs onComplete and unlocks the area.
		button.onClick.Invoke();
		Step();
		Assert.Null(button.GetComponentInChildren<ArrowPopup>());
		Assert.True(completed && TourManager.IsTourUnlocked(TourArea.first_game));
		// The click opened the settings, so Continue closes them. A spot for an area already
		// completed then spawns no arrow.
		Click("SettingsWindow/Continue");
		TourManager.AddArrowSpawner(GameObject.Find("PlaySingleGame").GetComponent<Button>(), new TourSpot { area = TourArea.first_game, requiredAreas = new TourArea[0] });
		Step();
		Assert.Null(GameObject.Find("PlaySingleGame").GetComponentInChildren<ArrowPopup>());
	}

	[Fact]
	public void TourArrowWaitsForItsRequiredAreasAndNotAfterAPurchase()
	{
		OpenMenu();
		var spot = new TourSpot { area = TourArea.buy_ball, requiredAreas = new[] { TourArea.visit_balls } };
		// CanSpawn needs every required area unlocked, and it refuses once a ball surface has been
		// unlocked.
		Assert.False(TourManager.CanSpawn(spot));
		TourManager.UnlockTour(TourArea.visit_balls);
		Assert.True(TourManager.CanSpawn(spot));
		UserModel.instance.unlockedBallSurfaces.Unlock(2);
		Assert.False(TourManager.CanSpawn(spot));
	}

	[Fact]
	public void AvatarPickerListsTheBenchAndThePickSubstitutes()
	{
		OpenMenu();
		Click("PlaySingleGame");
		Step();
		var portrait = Find<VersusScreen>().team1Updater.player2;
		var picker = Find<PlayerRosterContoller>().avatarSelection;
		SelectableAvatar chosen = null;
		picker.onAvatarSelected.AddListener(a => chosen = a);
		var starters = PlayerConfig.instance.GetLineup(Teams.Alaska, true);
		// The picker must list the team's active players except both starters, each labelled like
		// the name plate.
		var bench = PlayerConfig.instance.GetActivePlayersOfTeam(Teams.Alaska, new[] { starters[0].currentIndex, starters[1].currentIndex });
		portrait.GetComponent<Button>().onClick.Invoke();
		var avatars = picker.container.GetComponentsInChildren<SelectableAvatar>();
		Assert.Equal(bench.Select(p => p.firstName + " " + p.lastName + " (" + p.positionCode + ")"), avatars.Select(a => a.namePlate.infoText.text));
		// Tiles are laid out 210 apart from an x of 10, so the second one sits at 220.
		Assert.Equal(new Vector2(10 + 210, 0), avatars[1].GetComponent<RectTransform>().anchoredPosition);
		// Choosing the second tile raises the event, closes the picker, and puts that player on
		// the portrait and into the selection.
		avatars[1].GetComponent<Button>().onClick.Invoke();
		Assert.Same(avatars[1], chosen);
		Assert.False(picker.gameObject.activeSelf);
		Assert.Equal(bench[1].currentIndex, portrait.CurrentPlayer.currentIndex);
		Assert.Equal(bench[1].currentIndex, TeamPlayerSelectionManager.Instance.Team1Player2.currentIndex);
		Assert.Equal(bench[1].firstName + "\n" + bench[1].lastName, portrait.txtName.text);

		// On reopening the list keeps its size and now includes the starter who was replaced.
		portrait.GetComponent<Button>().onClick.Invoke();
		var names = picker.container.GetComponentsInChildren<SelectableAvatar>().Select(a => a.namePlate.infoText.text).ToList();
		Assert.Equal(bench.Count, names.Count);
		Assert.Contains(starters[1].firstName + " " + starters[1].lastName + " (" + starters[1].positionCode + ")", names);
	}

	[Fact]
	public void QuickTeamTileShowsATeamAndTwoPlayersAndSelectsOnce()
	{
		OpenMenu();
		Click("PlaySingleGame");
		var tile = Find<QuickTeamItem>();
		var team = TeamConfig.instance.GetTeam(Teams.Kia);
		var players = PlayerConfig.instance.GetStarters(Teams.Kia);
		// Load sets the team logo and the player portraits from their resource paths.
		tile.Load(team, players[0], players[1]);
		Assert.Same(Resources.Load<Sprite>(team.logoLocation), tile.teamImage.sprite);
		Assert.Same(Resources.Load<Sprite>(players[1].getTeamPlayerData(Teams.Kia).portraitLocation), tile.player2Image.sprite);
		int clicks = 0;
		tile.onClick = t => clicks++;
		// A second click on a selected tile does nothing. onClick fires once, the tile is selected
		// and its mask is hidden.
		tile.GetComponent<Button>().onClick.Invoke();
		tile.GetComponent<Button>().onClick.Invoke();
		Assert.Equal(1, clicks);
		Assert.True(tile.isSelected);
		Assert.False(tile.teamImageMask.gameObject.activeSelf);
	}

	[Fact]
	public void CampaignMatchVersusScreenIsLockedAndBackReturnsToTheCampaign()
	{
		OpenMenu();
		var menu = Find<MainScreen>().gameObject;
		var versus = menu.GetComponent<VersusScreen>();
		Click("Campaign");
		menu.GetComponent<CampaignScreen>().HideCampaignScreen();
		// These two calls open a versus screen for a campaign match. Dragging does not change team
		// one, and Back returns to the campaign rather than the main menu.
		versus.ShowVersusScreen(false, Teams.Kia, Teams.Meralco);
		versus.ShowVersusScreenFromEliminationScreen();
		Step();
		Assert.Equal(Teams.Kia, TeamPlayerSelectionManager.Instance.Team1.TeamID);
		Assert.Equal(Teams.Meralco, TeamPlayerSelectionManager.Instance.Team2.TeamID);
		Drag(versus.team1Updater, 0f);
		Assert.Equal(Teams.Kia, TeamPlayerSelectionManager.Instance.Team1.TeamID);
		Click("VersusScreen/Back");
		Assert.True(menu.GetComponent<CampaignScreen>().campaignScreen.activeSelf);
		Assert.False(Find<MainScreen>().mainScreen.activeSelf);
	}

	[Fact]
	public void DraggingBackToTheSameTeamKeepsStartersAndDoesNotReannounce()
	{
		OpenMenu();
		Click("PlaySingleGame");
		Step();
		var updater = Find<VersusScreen>().team1Updater;
		var scroll = updater.GetComponent<ScrollRect>();
		var before = TeamPlayerSelectionManager.Instance.Team1Player1;
		MasterAudio.PlayedSounds.Clear();
		// A drag of 0.01 stays on the same page. The same team and the same starter object are
		// kept, no sound plays, and the portrait stays fully visible.
		Drag(updater, scroll.horizontalNormalizedPosition + 0.01f);
		Assert.Equal(Teams.Alaska, TeamPlayerSelectionManager.Instance.Team1.TeamID);
		Assert.Same(before, TeamPlayerSelectionManager.Instance.Team1Player1);
		Assert.Empty(MasterAudio.PlayedSounds);
		Assert.Equal(1f, updater.player1.GetComponent<CanvasGroup>().alpha);
	}
}
