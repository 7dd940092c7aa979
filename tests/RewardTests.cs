/*
 * Checks the ways UserModel pays coins and gems outside matches: a config code, a cup goal, a
 * one-time goal code, and the free-coin buttons and popup on the menu screen. The constructor
 * loads "ScreenTest" fresh for every test, so balances start at zero and the offer buttons exist
 * to be found. Payments are read from User.coins and User.gems, popups from the shared ModalPanel,
 * and outside effects from the recorded ad and URL lists.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 12 and 13: rewards by code and by goal, and the free-coin offers that pay them.
public class RewardTests : GameTest
{
	public RewardTests()
	{
		Load("ScreenTest");
		Step(2);
	}

	static UserModel User { get { return UserModel.instance; } }

	static ModalPanel Modal { get { return ModalPanel.Instance(); } }

	static void Click(GameObject button)
	{
		button.GetComponent<Button>().onClick.Invoke();
		Step();
	}

	static FreeCoinButton Offer(FreeCoinType type)
	{
		// Single throws unless exactly one button on screen has this offer type, so a missing or
		// duplicated offer fails the test.
		return Object.FindObjectsOfType<FreeCoinButton>().Single(b => b.config.freeType == type);
	}

	[Fact]
	public void RewardViaCodePaysTheConfigsCoinsWithAPopupAndSaves()
	{
		User.RewardViaCode("hardcore_win");
		Assert.Equal(500, User.coins.GetAmount());
		Assert.Equal("REWARD", Modal.header.text);
		Assert.Equal("You won! You got 500 coins.", Modal.question.text);
		Assert.Contains("collect_coin", DarkTonic.MasterAudio.MasterAudio.PlayedSounds);

		// The unknown code is tried before Restart. The balance is still 500 afterwards, so that
		// code paid nothing and the first reward had been saved.
		User.RewardViaCode("no_such_code");
		Restart();
		Assert.Equal(500, User.coins.GetAmount());
	}

	[Fact]
	public void RewardGoalPaysTheCupEveryTimeAndTheTeamsFirstTitleOnce()
	{
		// The first Ginebra cup pays 1000 coins and 10 gems. Repeating it pays the coins again but
		// no gems, while a first cup for another team pays the 10 gems again.
		User.RewardGoal(Teams.Ginebra, CupType.GOVERNORS_CUP, 2);
		Assert.Equal(1000, User.coins.GetAmount());
		Assert.Equal(10, User.gems.GetAmount());
		User.RewardGoal(Teams.Ginebra, CupType.GOVERNORS_CUP, 2);
		Assert.Equal(2000, User.coins.GetAmount());
		Assert.Equal(10, User.gems.GetAmount());
		User.RewardGoal(Teams.Kia, CupType.GOVERNORS_CUP, 2);
		Assert.Equal(20, User.gems.GetAmount());
	}

	[Fact]
	public void RewardGoalViaCodePaysOnce_CoinPopupThenGemPopup()
	{
		User.RewardGoalViaCode("KalyeCrushInstalled");
		Assert.Equal(500, User.coins.GetAmount());
		Assert.Equal(5, User.gems.GetAmount());
		Assert.Contains("500 coins", Modal.question.text);
		// Closing the coin popup with yes brings up the separate gem popup.
		Click(Modal.yesButton.gameObject);
		Assert.Contains("5 gems", Modal.question.text);

		Restart();
		// The goal is already recorded after Restart, so a second call leaves 500 coins and 5
		// gems.
		User.RewardGoalViaCode("KalyeCrushInstalled");
		Assert.Equal(500, User.coins.GetAmount());
		Assert.Equal(5, User.gems.GetAmount());
	}

	[Fact]
	public void WatchVideoOfferAndWatchAdsButtonPayAdsFreeCoin()
	{
		Click(Offer(FreeCoinType.WatchAds).gameObject);
		Assert.Equal(new[] { "rewarded:freecoin" }, IronSource.Shown);
		// Each ad click records one shown placement and pays 50 coins, which makes 100 after both.
		Assert.Equal(50, User.coins.GetAmount());

		Click(Object.FindObjectOfType<WatchAdsButton>().gameObject);
		Assert.Equal(2, IronSource.Shown.Count);
		Assert.Equal(100, User.coins.GetAmount());
	}

	[Fact]
	public void OpenLinkOfferRecordsTheUrlAndPaysItsGoalOnce()
	{
		var offer = Offer(FreeCoinType.OpenURL);
		Click(offer.gameObject);
		Assert.Equal(new[] { "https://example.com/slamgame" }, Application.openedUrls);
		Assert.Equal(200, User.coins.GetAmount());
		// Once paid, the link offer hides itself, and after Restart and reload it is not created
		// at all.
		Assert.False(offer.gameObject.activeSelf);

		Restart();
		Load("ScreenTest");
		Step(2);
		Assert.DoesNotContain(Object.FindObjectsOfType<FreeCoinButton>(), b => b.config.freeType == FreeCoinType.OpenURL);
	}

	[Fact]
	public void PartnerAppOfferOpensItsStorePageWhileNotInstalled()
	{
		var offer = Offer(FreeCoinType.AppInstalled);
		Click(offer.gameObject);
		Assert.Equal(new[] { offer.config.url }, Application.openedUrls);
		// While the partner app is not installed, the click only opens its configured store URL,
		// pays nothing and leaves the offer showing.
		Assert.Equal(0, User.coins.GetAmount());
		Assert.True(offer.gameObject.activeSelf);
	}

	[Fact]
	public void FreePopupOffersPayTheirGoalsOnceAndDisappear()
	{
		var popup = Object.FindObjectOfType<FreePopupController>();
		Run(0.5f);
		// Half a second in, the button is rotated, showing that its wobble has started.
		Assert.NotEqual(Quaternion.identity, popup.freeCoinButton.localRotation);
		Run(2.5f);
		Click(popup.freeCoinButton.gameObject);
		Assert.True(popup.holder.activeSelf);

		Click(popup.facebook);
		Assert.Equal(5, User.gems.GetAmount());
		// Unity's overloaded == treats a destroyed object as null, so this shows the Facebook
		// entry was destroyed once it paid.
		Assert.True(popup.facebook == null);
		Click(popup.twitter);
		Assert.Equal(10, User.gems.GetAmount());
		Assert.Contains("https://twitter.com/examplegame", Application.openedUrls);

		Click(popup.kalyeCrush);
		Assert.Contains("https://play.google.com/store/apps/details?id=com.renrivik.kalyecrush", Application.openedUrls);
		// The partner-app entry opens its store page but pays no coins.
		Assert.Equal(0, User.coins.GetAmount());
		Click(popup.closeButton);
		Assert.False(popup.holder.activeSelf);
		// Opening restarted the wobble; it now rests 6.5 s with no second wobble from the rest pending before.
		Run(2f);
		// Each of 150 frames must show zero rotation, so any wobble that starts in that span fails
		// the test.
		for (int i = 0; i < 150; i++, Step()) Assert.Equal(0f, popup.freeCoinButton.localRotation.z);
	}
}
