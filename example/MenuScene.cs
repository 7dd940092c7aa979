/*
 * Builds the menu scene on a 1280 by 720 canvas under an inactive root, which is activated last.
 * One Menu object carries the main, versus, campaign and title screens plus the device quit
 * button, and each screen builds its panel as a child. A single roster picker serves the versus
 * portraits, and the settings, quick settings, store and campaign are then built and linked back
 * to those screens. The helpers at the end (UiButton, Event, Option, Slider) produce the buttons,
 * events and selectors that every panel reuses, including the match scene's settings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// "ScreenTest": the menu scene (main menu, title, versus, settings, modal, coin HUD, store, campaign).
public static partial class MenuScene
{
	public static void Build()
	{
		var root = SceneKit.Obj("ScreenTest", null, false);
		root.AddComponent<Canvas>();
		root.AddComponent<RectTransform>().sizeDelta = new Vector2(1280, 720);
		// It is built first, so as the earliest child the currency panel is drawn behind every
		// later panel.
		BuildUserPanel(root.transform);

		var menu = SceneKit.Obj("Menu", root.transform);
		var quit = menu.AddComponent<DeviceQuitButton>();
		var main = menu.AddComponent<MainScreen>();
		var versus = menu.AddComponent<VersusScreen>();
		var campaignScreen = menu.AddComponent<CampaignScreen>();
		var title = menu.AddComponent<TitleScreen>();
		BuildMainScreen(main);
		// The picker is parented to root, not Menu, and every versus portrait uses this same
		// picker.
		var picker = SceneKit.RosterPicker(root.transform);
		BuildVersusScreen(versus, picker);
		BuildTitle(title);

		var lineup = SceneKit.Add<AvatarLineup>("AvatarLineup", root.transform);
		lineup.lineupCamera = SceneKit.Add<Camera>("LineupCamera", lineup.transform).gameObject;
		// The menu's lineup has no avatars, unlike the match scene's four.
		lineup.avatars = new AvatarLoader[0];
		var settings = BuildSettings(root.transform);
		// After the settings panel, whose Awake closes it before these selectors apply the loaded settings.
		settings.quickSettings = BuildQuickSettings(root.transform, settings);

		var store = BuildStore(root.transform);
		var campaign = BuildCampaign(root.transform);
		campaignScreen.campaignController = campaign;
		// CampaignScreen gets both the controller and its object, and the controller points back
		// at the main screen.
		campaignScreen.campaignScreen = campaign.gameObject;
		campaign.screenManager = main;
		// Back hides the campaign before showing the main screen.
		SceneKit.Button("CampaignBack", campaign.transform, () => { campaignScreen.HideCampaignScreen(); main.ShowMainScreen(); });
		BuildServices(root.transform);

		// Escape asks to quit only on the title or the main menu.
		quit.inactiveAllInGameObjects = new[] { versus.versusScreen, settings.settingsPanelObject, picker.avatarSelection.gameObject, store.storePanel, campaign.gameObject };
		quit.activeAtleastOneInGameObjects = new[] { main.mainScreen, title.titleScreen };
		SceneKit.Modal(root.transform);
		root.SetActive(true);
	}

	static void BuildUserPanel(Transform root)
	{
		var panel = SceneKit.Add<UserPanel>("UserPanel", root);
		// Currency starts inactive, and the icons are kept as GameObjects rather than Images.
		panel.mainPanel = SceneKit.Obj("Currency", panel.transform, false);
		var t = panel.mainPanel.transform;
		panel.coinText = SceneKit.Label("Coins", t);
		panel.gemText = SceneKit.Label("Gems", t);
		panel.coinIcon = SceneKit.Add<Image>("CoinIcon", t).gameObject;
		panel.gemIcon = SceneKit.Add<Image>("GemIcon", t).gameObject;
	}

	// The main menu panel: left and right button columns that slide in, the lightning, copyright and credits.
	static void BuildMainScreen(MainScreen main)
	{
		main.mainScreen = SceneKit.Obj("MainScreen", main.transform, false);
		var panel = main.mainScreen.transform;
		main.leftPanel = SceneKit.Obj("LeftPanel", panel).transform;
		// Each column starts 300 to its side of centre, and its hide position is 1000 to that
		// side; tweenSpeed is set to 0.5.
		main.leftPanel.localPosition = new Vector3(-300, 0, 0);
		main.rightPanel = SceneKit.Obj("RightPanel", panel).transform;
		main.rightPanel.localPosition = new Vector3(300, 0, 0);
		main.hidePositionLeftPanel = new Vector2(-1000, 0);
		main.hidePositionRightPanel = new Vector2(1000, 0);
		main.tweenSpeed = 0.5f;
		main.playSingleGame = UiButton("PlaySingleGame", main.leftPanel, main.GoToPlaySingleGame).gameObject;
		UiButton("Campaign", main.leftPanel, main.GoToCampaignScreen);
		UiButton("TrophyRoom", main.rightPanel, main.GoToTrophyRoom);
		// Show is called with no argument here, while the match scene's pause button passes true.
		UiButton("SettingsButton", main.rightPanel, () => SettingsPanel.Show());
		main.lightning = SceneKit.Obj("Lightning", panel, false);
		main.copyright = SceneKit.Label("Copyright", panel).gameObject;
		// Credits gets no click listener, only a position; GetComponent finds the RectTransform
		// that UiButton added.
		main.creditsButton = UiButton("Credits", panel, null).gameObject;
		main.creditsButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(500, -300);
	}

	// The match settings; active from the start so they show the loaded settings.
	static QuickSettings BuildQuickSettings(Transform parent, SettingsPanel settings)
	{
		// The object is created with false and activated at the end of this method, once its four
		// options exist.
		var quick = SceneKit.Obj("QuickSettings", parent, false).AddComponent<QuickSettings>();
		var t = quick.transform;
		// Each quick option calls the same SettingsPanel setter with the same labels as the full
		// panel's matching option; for example, QuarterLength index 0 is 1 MIN in both.
		quick.quickQuarterLengthOption = Option("QuarterLength", t, settings.SetQuarterLength, "1 MIN", "2 MIN", "3 MIN");
		quick.quickQuarterCount = Option("QuarterCount", t, settings.SetQuarterCount, "2", "4");
		quick.quickDifficultyOption = Option("Difficulty", t, settings.SetDifficulty, "rookie", "veteran", "legend", "hardcore");
		quick.quickElectrifyOnOff = Option("Electrify", t, settings.SetElectricOnOff, "OFF", "ON");
		quick.gameObject.SetActive(true);
		return quick;
	}

	static void BuildVersusScreen(VersusScreen versus, PlayerRosterContoller picker)
	{
		versus.versusScreen = SceneKit.Obj("VersusScreen", versus.transform, false);
		var panel = versus.versusScreen.transform;
		var portraits = new QUAVITIATeamPlayer[4];
		var sides = new[] { SceneKit.Obj("Team1Players", panel).transform, SceneKit.Obj("Team2Players", panel).transform };
		for (int i = 0; i < 4; i++)
			portraits[i] = Portrait(i + 1, sides[i / 2], picker);
		for (int i = 0; i < 4; i += 2)
		{
			// Teammates point at each other: 0 with 1, and 2 with 3.
			portraits[i].otherPortrait = portraits[i + 1];
			portraits[i + 1].otherPortrait = portraits[i];
		}
		// Team 1 starts on Alaska and team 2 on Ginebra, each with its own two portraits, and the
		// two updaters then reference each other.
		versus.team1Updater = Carousel("Team1Carousel", panel, QUAVITIATeamRosterUpdater.TeamNumber.Team1, Teams.Alaska, portraits[0], portraits[1]);
		versus.team2Updater = Carousel("Team2Carousel", panel, QUAVITIATeamRosterUpdater.TeamNumber.Team2, Teams.Ginebra, portraits[2], portraits[3]);
		versus.team1Updater.otherUpdater = versus.team2Updater;
		versus.team2Updater.otherUpdater = versus.team1Updater;
		UiButton("Play", panel, versus.Play);
		UiButton("Back", panel, versus.Back);
		// The device back key and the Back button both call versus.Back.
		SceneKit.Add<Image>("BackKey", panel).gameObject.AddComponent<DeviceBackButton>().backEvent = Event(versus.Back);

		var tile = SceneKit.Add<QuickTeamItem>("QuickTeamItem", panel);
		tile.teamImage = SceneKit.Add<Image>("Logo", tile.transform);
		tile.teamImageMask = SceneKit.Add<Image>("LogoMask", tile.transform);
		tile.player1Image = SceneKit.Add<Image>("Player1", tile.transform);
		tile.player2Image = SceneKit.Add<Image>("Player2", tile.transform);
		tile.gameObject.AddComponent<Button>().onClick.AddListener(tile.OnClick);
	}

	// One side's team carousel: one page per team; the updater shows and publishes the side's team and starters.
	static QUAVITIATeamRosterUpdater Carousel(string name, Transform parent, QUAVITIATeamRosterUpdater.TeamNumber side, Teams defaultTeam, QUAVITIATeamPlayer player1, QUAVITIATeamPlayer player2)
	{
		var roster = SceneKit.TeamCarousel(name, parent);
		var updater = roster.gameObject.AddComponent<QUAVITIATeamRosterUpdater>();
		updater.teamNumber = side;
		updater.defaultTeam = defaultTeam;
		updater.player1 = player1;
		updater.player2 = player2;
		// The carousel is activated only after the updater has its side, default team and
		// portraits.
		roster.gameObject.SetActive(true);
		return updater;
	}

	// A starter's portrait: name, ratings panel (shown by its Info button), fades with the carousel, a click substitutes.
	static QUAVITIATeamPlayer Portrait(int number, Transform parent, PlayerRosterContoller picker)
	{
		var go = SceneKit.Obj("Player" + number, parent);
		go.AddComponent<CanvasGroup>();
		go.AddComponent<FadeInFadeOutAnim>();
		var portrait = go.AddComponent<QUAVITIATeamPlayer>();
		portrait.teamPlayer = number;
		portrait.controller = picker;
		portrait.txtName = SceneKit.Label("Name", go.transform);
		var details = SceneKit.Add<QUAVITIAPlayerDetails>("Details", go.transform);
		var t = details.transform;
		details.name = SceneKit.Label("FullName", t);
		details.speed = SceneKit.Label("Speed", t);
		details.threePt = SceneKit.Label("ThreePoints", t);
		details.dunk = SceneKit.Label("Dunk", t);
		details.pass = SceneKit.Label("Pass", t);
		details.drible = SceneKit.Label("Dribble", t);
		details.steal = SceneKit.Label("Steal", t);
		details.block = SceneKit.Label("Block", t);
		details.clutch = SceneKit.Label("Jersey", t);
		portrait.details = details;
		go.AddComponent<Button>().onClick.AddListener(portrait.Clicked);
		UiButton("Info", go.transform, portrait.SetDetails);
		return portrait;
	}

	// The title: its intro animation ends in the TapToStartDone event; a tap then opens the menu.
	static void BuildTitle(TitleScreen title)
	{
		title.titleScreen = SceneKit.Obj("TitleScreen", title.transform);
		title.titleScreen.AddComponent<Animator>();
		title.titleScreen.AddComponent<TapToStartDone>().titleScreen = title;
		UiButton("TapToStart", title.titleScreen.transform, title.TapToStart);
	}

	internal static SettingsPanel BuildSettings(Transform root)
	{
		// isPregamePanel defaults to true here; the match scene clears it after calling this.
		var settings = SceneKit.Obj("Settings", root, false).AddComponent<SettingsPanel>();
		settings.isPregamePanel = true;
		// SettingsWindow holds everything, with Pregame and Ingame as its sub-panels; the language
		// selector has one copy in each.
		settings.settingsPanelObject = SceneKit.Obj("SettingsWindow", settings.transform);
		var window = settings.settingsPanelObject.transform;
		settings.backgroundPanelObject = SceneKit.Add<Image>("Background", window).gameObject;
		settings.pregamePanel = SceneKit.Obj("Pregame", window);
		settings.ingamePanel = SceneKit.Obj("Ingame", window);

		// The audio controller is a sibling of the settings under root. Through the chained
		// assignments, both hold the same two language objects.
		var audio = SceneKit.Add<MasterAudioController>("MasterAudioController", root);
		audio.masterAudioTaglish = settings.masterAudioTaglish = SceneKit.Obj("MasterAudioTaglish", audio.transform);
		audio.masterAudioEnglish = settings.masterAudioEnglish = SceneKit.Obj("MasterAudioEnglish", audio.transform);
		// One action serves both language selectors, and SetLanguageIndex runs before
		// OnLanguageIndexChanged.
		UnityAction language = () => { settings.SetLanguageIndex(); audio.OnLanguageIndexChanged(); };
		settings.languageOption = Option("Language", settings.pregamePanel.transform, language, "TAGLISH", "ENGLISH");
		settings.inGameLanguageOption = Option("Language", settings.ingamePanel.transform, language, "TAGLISH", "ENGLISH");

		settings.graphicOption = Option("Graphics", window, settings.SetGraphicIndex, "LOW", "MEDIUM", "HIGH");
		// The graphics slider tops out at 1, and music and sound at 10; all keep the default
		// minimum of 0.
		settings.graphicSlider = Slider("GraphicsSlider", window, 1f, settings.SetGraphicValue);
		settings.musicSlider = Slider("Music", window, 10f, settings.SetMusicVolume);
		settings.soundSlider = Slider("Sound", window, 10f, settings.SetSoundVolume);
		settings.analogTypeOption = Option("Analog", window, settings.SetAnalogType, "FIXED", "FLOATING");
		settings.quarterLengthOption = Option("QuarterLength", window, settings.SetQuarterLength, "1 MIN", "2 MIN", "3 MIN");
		settings.quarterCount = Option("QuarterCount", window, settings.SetQuarterCount, "2", "4");
		var difficultyRow = SceneKit.Obj("DifficultyRow", window).transform;
		SceneKit.Label("DifficultyLabel", difficultyRow, "DIFFICULTY");
		// Difficulty sits in its own row beside a DIFFICULTY label.
		settings.difficultyOption = Option("Difficulty", difficultyRow, settings.SetDifficulty, "rookie", "veteran", "legend", "hardcore");
		settings.electricOnOff = Option("Electrify", window, settings.SetElectricOnOff, "OFF", "ON");
		// The three replay options each get their own row object under the window.
		settings.replayEnableOption = Option("Replay", SceneKit.Obj("ReplayRow", window).transform, settings.SetReplayEnable, "OFF", "ON");
		settings.replayTypeOption = Option("ReplayType", SceneKit.Obj("ReplayTypeRow", window).transform, settings.SetReplayType, "HIGHLIGHTS", "FULL");
		settings.replayFacecamOption = Option("Facecam", SceneKit.Obj("FacecamRow", window).transform, settings.SetReplayFacecam, "OFF", "ON");

		UiButton("Continue", window, settings.Continue);
		// Exit exists only on the in-game sub-panel.
		UiButton("Exit", settings.ingamePanel.transform, settings.ConfirmExit);
		// The device back key does the same as Continue.
		SceneKit.Add<Image>("BackKey", window).gameObject.AddComponent<DeviceBackButton>().backEvent = Event(settings.Continue);
		// The Settings object was created with false and is activated last, after every field is
		// set.
		settings.gameObject.SetActive(true);
		return settings;
	}

	// A UI button: a RectTransform, as every uGUI object has (the tour arrow is placed on it).
	static Button UiButton(string name, Transform parent, UnityAction onClick)
	{
		var button = SceneKit.Button(name, parent, onClick);
		// The object from SceneKit.Button gets its RectTransform here, and later
		// GetComponent<RectTransform> calls rely on it.
		button.gameObject.AddComponent<RectTransform>();
		return button;
	}

	internal static UnityEvent Event(UnityAction action)
	{
		// Wraps one action in a new UnityEvent, for fields that take an event rather than an
		// action: back keys, exitEvent and OnIndexChanged.
		var e = new UnityEvent();
		e.AddListener(action);
		return e;
	}

	// A left/right selector over the given options; each step raises onChanged.
	static OptionListButton Option(string name, Transform parent, UnityAction onChanged, params string[] options)
	{
		var option = SceneKit.Add<OptionListButton>(name, parent);
		// The label starts on the first option, so options must hold at least one string or
		// options[0] throws IndexOutOfRangeException.
		option.text = SceneKit.Label("Value", option.transform, options[0]);
		option.leftButton = UiButton("Left", option.transform, option.OnLeftClick);
		option.rightButton = UiButton("Right", option.transform, option.OnRightClick);
		// The list is a copy of the params array in the order given, which sets each option's
		// index.
		option.optionList = new List<string>(options);
		// Each selector gets its own new event holding onChanged.
		option.OnIndexChanged = Event(onChanged);
		return option;
	}

	static Slider Slider(string name, Transform parent, float max, UnityAction onChanged)
	{
		var slider = SceneKit.Add<Slider>(name, parent);
		slider.maxValue = max;
		// The new value v is dropped, and onChanged is called with no argument.
		slider.onValueChanged.AddListener(v => onChanged());
		return slider;
	}
}
