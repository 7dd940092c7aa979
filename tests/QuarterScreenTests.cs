/*
 * Plays whole quarters through the game manager and checks the quarter screen it opens. Between
 * quarters, the recap shows the scores and lineup, and a roster swap made there carries into the
 * next quarter. At halftime and at the final whistle, the panels show the MVPs, the share button,
 * the reward popup, the rating prompt and the campaign result. PlayQuarter is the shared loop, and
 * every test relies on the game manager activating quarterScreen when a quarter ends. Buttons are
 * pressed by name through CampaignTests.Click, with Step calls after screen changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Job 17: the quarter screen between quarters, at halftime and at the final whistle.
public class QuarterScreenTests : GameTest
{
	public QuarterScreenTests()
	{
		// The field is static, so it is set in the constructor, which xUnit runs before every
		// test, instead of keeping whatever an earlier test left in it.
		QuarterScreen.numberOfGameFinished = 2;
	}

	// Plays the loaded quarter until the game manager shows the quarter screen.
	static QuarterScreen PlayQuarter()
	{
		var gm = Find<BSGameManager>();
		// Runs at most 120 Run(1f) steps and stops early once the screen is active. If a quarter
		// runs longer than that, the assertion below fails the test.
		for (int i = 0; i < 120 && !gm.quarterScreen.gameObject.activeSelf; i++) Run(1f);
		Step(2);
		Assert.True(gm.quarterScreen.gameObject.activeSelf);
		return gm.quarterScreen;
	}

	static void Click(Component panel, string button) { CampaignTests.Click(panel, button); }

	[Fact]
	public void QuarterBreakShowsScoresAndLineupAndTheSubstituteStartsTheNextQuarter()
	{
		Load("Test_101");
		var screen = PlayQuarter();
		var recap = screen.quarterRecap;
		var selection = TeamPlayerSelectionManager.Instance;
		// Scores are read before any click so that the next quarter can be shown to keep them.
		int scoreA = BSGameManager.teamAStats.GetOverallScore(), scoreB = BSGameManager.teamBStats.GetOverallScore();
		// A scoreless quarter would make the score texts trivially match, so at least one point is
		// required.
		Assert.True(scoreA + scoreB > 0);
		Assert.Equal("END OF QUARTER 1", recap.quarterText.text);
		Assert.Equal(scoreA.ToString(), recap.HomeScore.text);
		Assert.Equal(scoreB.ToString(), recap.AwayText.text);
		Assert.Equal(selection.Team1Player1.formatedName, recap.homePlayer1Text.text);
		Assert.Equal(selection.Team2Player2.formatedName, recap.awayPlayer2Text.text);
		Assert.Same(selection.Team1Player2, AvatarLineup.instance.avatars[1].playerInfo.player);
		Assert.False(screen.halftimefinalrecap.HalftimeLogo.activeSelf);

		Click(recap, "Roster");
		Assert.True(screen.ChooseSubs.activeSelf);
		screen.player1.GetComponent<Button>().onClick.Invoke();
		var picker = screen.playerRosterController.avatarSelection;
		var avatars = picker.container.GetComponentsInChildren<SelectableAvatar>();
		Assert.NotEmpty(avatars);
		// The picker leaves out the teammate already in the second slot, so only players off court
		// can be chosen.
		Assert.DoesNotContain(avatars, a => a.avatarLoader.playerInfo.player.currentIndex == selection.Team1Player2.currentIndex);
		// The first listed avatar becomes the substitute for the first home slot, and choosing it
		// closes the picker.
		var substitute = avatars[0].avatarLoader.playerInfo.player;
		avatars[0].GetComponent<Button>().onClick.Invoke();
		Assert.False(picker.gameObject.activeSelf);
		Assert.Same(substitute, selection.Team1Player1);
		Assert.Equal(substitute.formatedName, recap.homePlayer1Text.text);

		Click(recap, "Continue");
		Step(2);
		var gm = Find<BSGameManager>();
		Assert.Equal(2, BSGameManager.quarter);
		// The new quarter's first gameplay player carries the substitute's index, showing the swap
		// reached the match and not just the recap text.
		Assert.Equal(substitute.currentIndex, gm.players[0].id);
		Assert.Equal(scoreA, BSGameManager.teamAStats.GetOverallScore());
		Assert.False(gm.quarterScreen.gameObject.activeSelf);
	}

	[Fact]
	public void HalftimeAndFinalShowTheMvpsThenTheRewardByDifficultyAndTheRatingAndTheCampaignRecordsTheResult()
	{
		var c = CampaignTests.StartCampaign(Conference.Governors, 3);
		Teams enemy = CampaignTests.Enemy(c);
		// With this index the first screen shown is the halftime panel rather than the plain
		// recap, as the assertions below confirm.
		BSGameplaySettings.Game_Quarter_Index = 2;
		Click(c.eliminations.transform, "Play");
		Click(Find<VersusScreen>().versusScreen.transform, "Play");
		Step(2);

		var screen = PlayQuarter();
		var half = screen.halftimefinalrecap;
		Assert.True(half.HalftimeLogo.activeSelf);
		Assert.False(half.FinalLogo.activeSelf);
		TeamStatsTracker teamA = BSGameManager.teamAStats, teamB = BSGameManager.teamBStats;
		Assert.Equal(enemy, teamB.GetTeam());
		var mvpA = PlayerConfig.instance.GetPlayer(teamA.GetMVP().GetID());
		Assert.Equal(mvpA.formatedName, half.homePlayerName.text);
		Assert.Equal(teamB.GetMVP().score.ToString(), half.awayPTS.text);
		Assert.Equal(teamA.GetQuarterScore(1).ToString(), half.homeQuarterScores[0].text);
		Assert.Equal(teamB.GetOverallScore().ToString(), half.awayTotalScore.text);
		Assert.Equal(mvpA.currentIndex, AvatarLineup.instance.avatars[0].playerInfo.player.currentIndex);
		// At halftime the lineup shows only the home MVP in the first avatar. The second avatar
		// reappears after Continue.
		Assert.False(AvatarLineup.instance.avatars[1].gameObject.activeSelf);

		// Sharing needs a Facebook login, which the stand-in refuses: the game logs the error and shows the share
		// button again; its error popup belongs to a failed post, which needs a login first.
		var log = new System.IO.StringWriter();
		// Console output goes to a StringWriter only around the click, so the login message can be
		// searched, and is restored right after.
		var stdout = System.Console.Out;
		System.Console.SetOut(log);
		screen.FBButton.onClick.Invoke();
		System.Console.SetOut(stdout);
		Assert.Contains("Login failed", log.ToString());
		Assert.True(screen.FBButton.gameObject.activeSelf);
		Assert.False(ModalPanel.IsActive());

		Click(half, "Continue");
		Assert.True(AvatarLineup.instance.avatars[1].gameObject.activeSelf);
		Assert.Equal("Test_101", SceneManager.GetActiveScene().name);
		// Coins are taken after halftime so that the final reward can be measured as a difference.
		int coins = UserModel.instance.coins.GetAmount();
		// A tie after the last quarter plays on; the final comes with the first quarter that ends untied.
		do
		{
			// Each pass leaves the recap and plays one more quarter, and the loop stops on the
			// first screen whose totals differ.
			Click(screen.quarterRecap, "Continue");
			Step(2);
			screen = PlayQuarter();
		} while (BSGameManager.teamAStats.GetOverallScore() == BSGameManager.teamBStats.GetOverallScore());
		half = screen.halftimefinalrecap;
		Assert.True(half.FinalLogo.activeSelf);
		bool won = BSGameManager.teamAStats.GetOverallScore() > BSGameManager.teamBStats.GetOverallScore();
		// A win pays 300 coins and a loss 60. For example, 1000 before becomes 1300 or 1060.
		Assert.Equal(coins + (won ? 300 : 60), UserModel.instance.coins.GetAmount());
		var modal = ModalPanel.Instance();
		Assert.Equal(won ? "You won! You got 300 coins." : "Good game. You got 60 coins.", modal.question.text);
		// Accepting the reward turns the same modal into the rating prompt. Answering no there
		// still opens one link and sets HadRatedGame to 1.
		modal.yesButton.onClick.Invoke();
		Assert.Equal("RATE THE GAME", modal.header.text);
		modal.noButton.onClick.Invoke();
		Assert.Single(Application.openedUrls);
		Assert.Equal(1, SaveCore.PlayerSaveData.HadRatedGame);

		Click(half, "Continue");
		Step(3);
		Assert.Equal("ScreenTest", SceneManager.GetActiveScene().name);
		c = QUAVITIACampaignController.Instance;
		Assert.Equal(QUAVITIACampaignController.CampaignScreenStatus.Elimination, c.GetState());
		// The finished match counts as one game in the campaign standing: 1-0 after a win, 0-1
		// after a loss.
		Assert.Equal(won ? "1-0" : "0-1", CampaignTests.Standing(c, CampaignTests.MyTeam));
	}
}
