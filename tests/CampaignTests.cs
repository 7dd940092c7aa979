/*
 * Drives the campaign menu end to end through its buttons, as a player would: each test opens the
 * menu, swipes the carousel to MyTeam, picks a conference and difficulty, then plays rounds. The
 * helpers must run in order: OpenCampaign first, SwipeTo before the Start click, and StartCampaign
 * before any PlayMatch. PlayMatch skips gameplay by writing a final score into CampaignManager and
 * reloading the menu scene, and it returns a new controller that callers must reassign. Standing
 * and Enemy read the eliminations screen so each test can follow wins, losses and the next
 * opponent round by round, through restarts, playoffs and the championship claims.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Jobs 18-20: the campaign menu, its rounds and the championship.
public class CampaignTests : GameTest
{
	/// <summary>
	/// Every helper and test plays as this team, and the bracket text checks below spell out its
	/// name, so changing it means changing those strings too.
	/// </summary>
	internal const Teams MyTeam = Teams.Ginebra;

	/// <summary>
	/// Takes the first button with this name that is a direct child of the panel, inactive ones
	/// included, so a same-named button deeper in a nested panel is skipped; fails the test when
	/// none matches. onClick is invoked directly, so the button's interactable flag is never
	/// consulted.
	/// </summary>
	internal static void Click(Component panel, string button)
	{
		foreach (var b in panel.GetComponentsInChildren<Button>(true))
			if (b.name == button && b.transform.parent == panel.transform) { b.onClick.Invoke(); return; }
		Assert.Fail("no button " + button);
	}

	internal static void Click(GameObject panel, string button) { Click(panel.transform, button); }

	// The menu as a returning player sees it (the title was tapped before), then its campaign button.
	static QUAVITIACampaignController OpenCampaign()
	{
		// Marks the title as already tapped so the menu opens straight to the main screen; the
		// Step calls let the loaded scene run before its buttons are used.
		SceneLoader.tapToStart = false;
		Load("ScreenTest");
		Step(3);
		Click(Find<MainScreen>().leftPanel, "Campaign");
		Step();
		return QUAVITIACampaignController.Instance;
	}

	// Drags the team carousel to the team's page and lets it snap.
	static void SwipeTo(QUAVITIACampaignController c, Teams team)
	{
		var snap = c.teamRosterController.GetComponent<UIScrollSnap>();
		snap.BeginDrag();
		// Maps page index - 1 of childCount pages onto 0..1: an index of 5 with 13 pages gives 4 /
		// 12 ≈ 0.33, page 4 counting from 0.
		snap.GetComponent<ScrollRect>().horizontalNormalizedPosition = (c.teamRosterController.GetIndexByTeam(team) - 1) / (float)(c.teamRosterController.content.childCount - 1);
		snap.EndDrag();
		Run(1f);
	}

	// Team selection -> conference board at the difficulty -> eliminations.
	internal static QUAVITIACampaignController StartCampaign(Conference conference, int difficulty)
	{
		var c = OpenCampaign();
		SwipeTo(c, MyTeam);
		Click(c.teamSelection, "Start");
		// Start leads to conference selection only when the team has no campaign in progress; with
		// one saved it goes straight to the eliminations, as the second test shows, so this helper
		// needs a fresh save.
		Assert.Equal(QUAVITIACampaignController.CampaignScreenStatus.CampaignSelection, c.GetState());
		while (c.difficultyOption.index < difficulty - 1) Click(c.difficultyOption, "Right");
		var board = c.scrollViews[difficulty - 1].GetComponent<ConferenceItemSelector>();
		// The board's items follow this order, so Governors is items[1] and Christmas items[4], as
		// the first and fourth tests index them; a conference not in the list gives -1 and
		// items[-1] throws.
		int id = new[] { Conference.AllFilipinoCup, Conference.Governors, Conference.Commisioner, Conference.Renrivik, Conference.Christmas }.ToList().IndexOf(conference);
		board.items[id].GetComponent<Button>().onClick.Invoke();
		Click(c.campaignSelection, "Proceed");
		return c;
	}

	// The round's play button, the match's final score handed back as QuarterScreen does, and the menu reloaded.
	static QUAVITIACampaignController PlayMatch(GameObject round, int myScore, int enemyScore)
	{
		// After Play, matchInfo is overwritten with the wanted score, team A being the player, and
		// reloading the menu scene makes the controller record that result, as the standings after
		// each call show. The reload replaces the old controller, so the fresh Instance is
		// returned.
		Click(round, "Play");
		CampaignManager.instance.matchInfo = new MatchInfo { teamAScore = myScore, teamBScore = enemyScore };
		Load("ScreenTest");
		Step(3);
		return QUAVITIACampaignController.Instance;
	}

	internal static string Standing(QUAVITIACampaignController c, Teams team)
	{
		// Finds the Text whose parent object is named after the team and returns its last
		// space-separated word, so a label ending in "1-0" gives "1-0"; First throws when the team
		// has no entry.
		var item = c.eliminations.GetComponent<EliminationScreen>().scrollSnap.ScreensContainer.GetComponentsInChildren<Text>().First(t => t.transform.parent.name == team.ToString());
		return item.text.Substring(item.text.LastIndexOf(' ') + 1);
	}

	internal static Teams Enemy(QUAVITIACampaignController c) { return c.eliminations.GetComponent<EliminationSimulator>().EnemyThisRound; }

	[Fact]
	public void StartingACampaignShowsTheConferenceBoardThenTheEliminationsWithThisRoundsEnemy()
	{
		var c = OpenCampaign();
		SwipeTo(c, MyTeam);
		Assert.Equal(MyTeam, c.teamRosterController.GetCurrentTeamSelected("test").TeamID);
		Assert.Equal("not started", c.campaignText.text);
		Assert.Equal("Start Campaign", c.startButtonText.text);
		Assert.False(c.resetButton.interactable);
		Click(c.teamSelection, "Start");
		// Going back and swiping again must announce only the team swiped to; PlayedSounds is
		// cleared first so announcements from earlier swipes don't count.
		Click(c.campaignSelection, "Back");
		DarkTonic.MasterAudio.MasterAudio.PlayedSounds.Clear();
		SwipeTo(c, Teams.Alaska);
		Assert.Equal(new[] { "teamname_alaska" }, DarkTonic.MasterAudio.MasterAudio.PlayedSounds.Where(s => s.StartsWith("teamname_")));
		// Swiping back to MyTeam before Start matters, since the tests expect Start to act on the
		// team the carousel shows.
		SwipeTo(c, MyTeam);

		Click(c.teamSelection, "Start");
		Click(c.difficultyOption, "Right");
		Assert.Equal("veteran", c.difficultyOption.text.text);
		Assert.True(c.scrollViews[1].activeSelf);
		Assert.False(c.scrollViews[0].activeSelf);
		var governors = c.scrollViews[1].GetComponent<ConferenceItemSelector>().items[1];
		Assert.Equal("GOVERNORS CUP", governors.cupNameText.text);
		// Veteran Governors rewards are 1000 coins and 10 gems, the amounts the championship test
		// later expects Claim to pay.
		Assert.Equal("1000", governors.coinText.text);
		Assert.Equal("10", governors.gemText.text);
		governors.GetComponent<Button>().onClick.Invoke();
		Assert.True(governors.selected.activeSelf);
		Click(c.campaignSelection, "Proceed");

		Assert.Equal(QUAVITIACampaignController.CampaignScreenStatus.Elimination, c.GetState());
		var data = CampaignManager.instance.GetCurrentConferenceData();
		Assert.Equal(Conference.Governors, data.conference);
		Assert.Equal(Difficulty.VETERAN, data.difficultyName);
		var screen = c.eliminations.GetComponent<EliminationScreen>();
		Assert.Equal(TeamConfig.instance.GetTeam(Enemy(c)).displayName, screen.enemyText.text);
		Assert.NotEqual(MyTeam, Enemy(c));
		// The list holds 20 teams, the player and 19 opponents, which is why a full elimination
		// run in the later tests takes 19 matches.
		Assert.Equal(20, screen.scrollSnap.ScreensContainer.childCount);
		Assert.Equal("0-0", Standing(c, MyTeam));

		// The enemy is kept before Play because the match scene must then have MyTeam as Team1 and
		// this enemy as Team2.
		Teams enemy = Enemy(c);
		Click(c.eliminations, "Play");
		var versus = Find<VersusScreen>();
		Assert.True(versus.versusScreen.activeSelf);
		Assert.False(c.gameObject.activeSelf);
		// The eliminations Play button hides the campaign menu behind the versus screen; the
		// versus screen's own Play button then loads the match scene.
		Click(versus.versusScreen, "Play");
		Step(2);
		Assert.Equal("Test_101", SceneManager.GetActiveScene().name);
		Assert.Equal(MyTeam, TeamPlayerSelectionManager.Instance.Team1.TeamID);
		Assert.Equal(enemy, TeamPlayerSelectionManager.Instance.Team2.TeamID);
	}

	[Fact]
	public void AWonAndALostMatchAreRecordedShownAndKeptAfterARestartAndResetClearsThem()
	{
		var c = StartCampaign(Conference.Governors, 2);
		Teams first = Enemy(c);
		c = PlayMatch(c.eliminations, 90, 80);
		Assert.Equal(QUAVITIACampaignController.CampaignScreenStatus.Elimination, c.GetState());
		Assert.Equal("1-0", Standing(c, MyTeam));
		Assert.Equal("0-1", Standing(c, first));
		Teams second = Enemy(c);
		Assert.NotEqual(first, second);
		// A 70-70 tie counts against the player, taking the record from 1-0 to 1-1, and the menu
		// then shows one win and one loss.
		c = PlayMatch(c.eliminations, 70, 70);
		Assert.Equal("1-1", Standing(c, MyTeam));

		Click(c.eliminations, "Back");
		Assert.Equal("Governors\nVETERAN", c.campaignText.text);
		Assert.Equal("Elimination", c.progressText.text);
		Assert.Equal("1", c.winText.text);
		Assert.Equal("1", c.loseText.text);
		Assert.Equal("Continue Campaign", c.startButtonText.text);
		// The third enemy is read before the restart so the check after it shows the saved
		// opponent coming back rather than a fresh draw.
		Teams third = Enemy(c);

		// After Restart the record, this enemy and difficulty level 2 are all expected to come
		// back from what was saved.
		Restart();
		c = OpenCampaign();
		SwipeTo(c, MyTeam);
		Assert.Equal("1", c.winText.text);
		Assert.Equal("1", c.loseText.text);
		Click(c.teamSelection, "Start");
		// With a campaign in progress, Start skips conference selection and goes straight to the
		// eliminations.
		Assert.Equal(QUAVITIACampaignController.CampaignScreenStatus.Elimination, c.GetState());
		Assert.Equal(third, Enemy(c));
		Assert.Equal(2, BSGameplaySettings.campaign_difficulty_level);

		Click(c.eliminations, "Back");
		// Reset is reachable only from team selection, hence Back first; it must clear the record
		// and disable itself, and the cleared state must also survive a restart so Start leads to
		// conference selection again.
		Click(c.teamSelection, "Reset");
		Assert.Equal("not started", c.campaignText.text);
		Assert.Equal("0", c.winText.text);
		Assert.False(c.resetButton.interactable);
		Restart();
		c = OpenCampaign();
		SwipeTo(c, MyTeam);
		Assert.Equal("Start Campaign", c.startButtonText.text);
		Click(c.teamSelection, "Start");
		Assert.Equal(QUAVITIACampaignController.CampaignScreenStatus.CampaignSelection, c.GetState());
	}

	[Fact]
	public void WinningEveryRoundOpensThePlayoffsThenTheFinalsWinLoadsTheChampionshipWhereClaimingPaysOnce()
	{
		var c = StartCampaign(Conference.Governors, 2);
		var enemies = new HashSet<Teams>();
		// The play button stays shown while rounds remain, and each round must bring an enemy not
		// met before (Add fails on a repeat), so the loop ends after 19 wins, one per other team.
		while (c.eliminations.GetComponent<EliminationScreen>().playButton.activeSelf)
		{
			Assert.True(enemies.Add(Enemy(c)));
			c = PlayMatch(c.eliminations, 90, 80);
		}
		Assert.Equal(19, enemies.Count);
		Assert.Equal("19-0", Standing(c, MyTeam));
		var elimination = CampaignManager.instance.GetCurrentConferenceData().elimination;
		// Every team, not only the player, must have 19 games recorded, so the other teams'
		// results of each round are filled in too.
		Assert.All(elimination.elimTeams, t => Assert.Equal(19, t.wins + t.lose));
		Assert.Equal("", c.eliminations.GetComponent<EliminationScreen>().enemyText.text);

		Click(c.eliminations, "Back");
		Assert.Equal("PlayOffs - Quarter", c.progressText.text);
		Click(c.teamSelection, "Start");
		Assert.Equal(QUAVITIACampaignController.CampaignScreenStatus.PlayOffs, c.GetState());
		var playoffs = CampaignManager.instance.GetCurrentConferenceData().playoffs;
		// Seeds are the teams sorted by wins, most first; the player at 19-0 is seeds[0] and meets
		// seeds[7] in the first quarter, the 1-versus-8 pairing. OrderByDescending is stable, so
		// teams tied on wins keep their list order.
		var seeds = elimination.elimTeams.OrderByDescending(t => t.wins).Select(t => t.team).ToList();
		Assert.Equal(4, playoffs.quarterBracket.Count);
		Assert.Equal(seeds[7], c.playOffs.GetComponent<PlayOffSimulator>().enemyTeam);
		Assert.Contains("Quarter: Ginebra 0 - 0 " + seeds[7], c.playOffs.GetComponent<PlayOffSimulator>().bracketText.text);

		// Each series is won at two wins (the fourth test shows a loss at 1-1 ending it), so
		// winning quarter, semi and final 2-0 takes 6 matches before the championship scene
		// replaces the menu.
		int games = 0;
		while (SceneManager.GetActiveScene().name == "ScreenTest")
		{
			c = PlayMatch(c.playOffs, 90, 80);
			games++;
		}
		Assert.Equal(6, games);
		var fourFive = playoffs.quarterBracket[3];
		// The winner of the 4-versus-5 quarter, quarterBracket[3], must meet the player in the
		// first semi as team B.
		Assert.Equal(fourFive.status == BracketStatus.TeamAWinner ? fourFive.teamA : fourFive.teamB, playoffs.semiBracket[0].teamB);
		Assert.Equal(MyTeam, Assert.Single(playoffs.finalBracket).teamA);
		Assert.Equal(PlayoffsProgress.Champion, playoffs.status);
		Assert.Equal("Championship_scene", SceneManager.GetActiveScene().name);

		var champion = Find<ChampionSceneController>();
		Assert.Equal("YOU ARE THE GOVERNORS CUP", champion.textFx.text);
		var shown = champion.trophies.SelectMany(t => t.trophiesInstances).Where(t => t.activeSelf).ToList();
		Assert.Equal("GOVERNORS_CUP-2", Assert.Single(shown).name);
		int coins = UserModel.instance.coins.GetAmount(), gems = UserModel.instance.gems.GetAmount();
		// Claim pays the veteran Governors reward of 1000 coins and 10 gems and unlocks the trophy
		// at difficulty 2.
		Click(champion, "Claim");
		Assert.Equal(coins + 1000, UserModel.instance.coins.GetAmount());
		Assert.Equal(gems + 10, UserModel.instance.gems.GetAmount());
		Assert.True(UserModel.instance.unlockedTrophies.IsUnlockedTrophy(MyTeam, CupType.GOVERNORS_CUP, 2));
		// A second Claim must not pay again; after it the game returns to the main menu.
		Click(champion, "Claim");
		Assert.Equal(coins + 1000, UserModel.instance.coins.GetAmount());
		Step(3);
		Assert.Equal("ScreenTest", SceneManager.GetActiveScene().name);
		Assert.True(Find<MainScreen>().mainScreen.activeSelf);
	}

	[Fact]
	public void LastInTheEliminationsOrALostPlayoffSeriesEndsTheRun()
	{
		var c = StartCampaign(Conference.Christmas, 1);
		while (c.eliminations.GetComponent<EliminationScreen>().playButton.activeSelf) c = PlayMatch(c.eliminations, 60, 70);
		Assert.Equal("0-19", Standing(c, MyTeam));
		Assert.Equal(PlayoffsProgress.NotStarted, CampaignManager.instance.GetCurrentConferenceData().playoffs.status);
		Click(c.eliminations, "Back");
		Assert.Equal("not started", c.campaignText.text);
		Click(c.teamSelection, "Start");
		Assert.Equal(QUAVITIACampaignController.CampaignScreenStatus.CampaignSelection, c.GetState());

		// items[4] of the first-difficulty board is the Christmas cup again; the lost run left no
		// progress, so the new one starts at 0-0.
		c.scrollViews[0].GetComponent<ConferenceItemSelector>().items[4].GetComponent<Button>().onClick.Invoke();
		Click(c.campaignSelection, "Proceed");
		Assert.Equal("0-0", Standing(c, MyTeam));
		while (c.eliminations.GetComponent<EliminationScreen>().playButton.activeSelf) c = PlayMatch(c.eliminations, 90, 80);
		Click(c.eliminations, "Back");
		Click(c.teamSelection, "Start");
		var playoffs = CampaignManager.instance.GetCurrentConferenceData().playoffs;
		// One win then two losses: the series stands 1-1 after the second game and the third
		// eliminates the player, leaving the menu scene loaded with no play button.
		c = PlayMatch(c.playOffs, 90, 80);
		c = PlayMatch(c.playOffs, 80, 90);
		Assert.Contains("Quarter: Ginebra 1 - 1 ", c.playOffs.GetComponent<PlayOffSimulator>().bracketText.text);
		c = PlayMatch(c.playOffs, 80, 90);
		Assert.Equal(PlayoffsProgress.Eliminated, playoffs.status);
		Assert.False(c.playOffs.GetComponent<PlayOffSimulator>().playButton.activeSelf);
		Assert.Equal("ScreenTest", SceneManager.GetActiveScene().name);
		Click(c.playOffs, "Back");
		Assert.Equal("not started", c.campaignText.text);
	}

	[Fact]
	public void WonCupsShowOnTheConferenceBoardAndAllThreeAtADifficultyLeadToTheGrandSlamCup()
	{
		// Holding the All-Filipino and Commissioners cups at difficulty 3, saved, means the
		// Governors claim set up next completes all three at that difficulty.
		UserModel.instance.unlockedTrophies.UnlockTrophy(MyTeam, CupType.ALLFILIPINO_CUP, 3);
		UserModel.instance.unlockedTrophies.UnlockTrophy(MyTeam, CupType.COMMISSIONERS_CUP, 3);
		UserModel.instance.SaveLocal();
		// Campaign mode and Setup with cup, difficulty and team must be in place before the scene
		// loads for the champion screen to show that cup.
		ScreenManagerSingleton.Instance.isOnCampaignMode = true;
		ChampionSceneController.Setup(CupType.GOVERNORS_CUP, 3, MyTeam);
		Load("Championship_scene");
		var champion = Find<ChampionSceneController>();
		// The first Claim pays and the second moves on; because all three cups at difficulty 3 are
		// now held, the scene loads again with the Grand Slam cup instead of going back to the
		// menu.
		Click(champion, "Claim");
		Click(champion, "Claim");
		Step();
		Assert.Equal("Championship_scene", SceneManager.GetActiveScene().name);
		champion = Find<ChampionSceneController>();
		Assert.Equal(CupType.GRANDSLAM_CUP, champion.currentCupType);
		Assert.Equal("GRANDSLAM_CUP-3", Assert.Single(champion.trophies.SelectMany(t => t.trophiesInstances), t => t.activeSelf).name);
		int coins = UserModel.instance.coins.GetAmount(), gems = UserModel.instance.gems.GetAmount();
		Click(champion, "Claim");
		// The Grand Slam cup pays 4500 coins and 45 gems at difficulty 3.
		Assert.Equal(coins + 4500, UserModel.instance.coins.GetAmount());
		Assert.Equal(gems + 45, UserModel.instance.gems.GetAmount());
		Click(champion, "Claim");
		Step();
		Assert.Equal("ScreenTest", SceneManager.GetActiveScene().name);

		// With campaign mode off and no Setup, the champion screen shows the Commissioners cup
		// text, and Claim must neither pay coins nor unlock that cup at difficulty 1 for the shown
		// team.
		ScreenManagerSingleton.Instance.isOnCampaignMode = false;
		Load("Championship_scene");
		champion = Find<ChampionSceneController>();
		Assert.Equal("YOU ARE THE COMMISSIONERS CUP", champion.textFx.text);
		coins = UserModel.instance.coins.GetAmount();
		Click(champion, "Claim");
		Step();
		Assert.Equal(coins, UserModel.instance.coins.GetAmount());
		Assert.False(UserModel.instance.unlockedTrophies.IsUnlockedTrophy(champion.currentTeam, CupType.COMMISSIONERS_CUP, 1));
		Assert.Equal("ScreenTest", SceneManager.GetActiveScene().name);
		var c = OpenCampaign();
		SwipeTo(c, MyTeam);
		Click(c.teamSelection, "Start");
		while (c.difficultyOption.index < 2) Click(c.difficultyOption, "Right");
		var board = c.scrollViews[2].GetComponent<ConferenceItemSelector>();
		var governors = board.items[1];
		// The held Governors cup shows its trophy and now offers 1500 coins but 0 gems, while
		// items[3], a cup not held, still offers 15 gems.
		Assert.True(governors.trophy.activeSelf);
		Assert.Equal("1500", governors.coinText.text);
		Assert.Equal("0", governors.gemText.text);
		Assert.False(board.items[3].trophy.activeSelf);
		Assert.Equal("15", board.items[3].gemText.text);
	}

	[Fact]
	public void TheConferenceButtonsStartTheirConferenceForTheChosenTeam()
	{
		var c = OpenCampaign();
		SwipeTo(c, MyTeam);
		Click(c.teamSelection, "Start");
		// The Commissioner button under ConferenceSelection starts that conference at once,
		// without Proceed, putting the chosen team first in the elimination list with its round in
		// progress.
		Click(c.campaignSelection.GetComponentInChildren<ConferenceSelection>(), "Commissioner");
		Assert.True(c.eliminations.activeSelf);
		Assert.False(c.campaignSelection.activeSelf);
		var data = CampaignManager.instance.GetTeamData(MyTeam).conferenceData;
		Assert.Equal(Conference.Commisioner, data.conference);
		Assert.Equal(ElimRoundProgress.InProgress, data.elimination.status);
		Assert.Equal(MyTeam, data.elimination.elimTeams[0].team);
	}
}
