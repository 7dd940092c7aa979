/*
 * Exercises the store menu in "ScreenTest" through its buttons. It covers the category and item
 * tiles, and purchases made with coins, gems, real money and rewarded video. It also covers
 * equipping, the move preview, the back button and the tour arrow. Most tests begin with
 * StartWith, which earns and unlocks into the profile, saves it, restarts and reloads the scene,
 * so the store sees state only as loaded from storage. The Click helpers invoke a button and then
 * Step once so the menu reacts before the next assertion, and Yes answers whatever the shared
 * modal currently asks.
 */
using System.Collections.Generic;
using System.Linq;
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 10, the store in "ScreenTest": opening, listing, buying (coins, gems, cash, video), equipping, preview, back.
public class StoreTests : GameTest
{
	static BSStoreMenu Store { get { return BSStoreMenu.Instance(); } }

	static void Click(string name)
	{
		GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
		Step();
	}

	static void Click(Component tile)
	{
		tile.GetComponent<Button>().onClick.Invoke();
		Step();
	}

	static void Yes()
	{
		ModalPanel.Instance().yesButton.onClick.Invoke();
		Step();
	}

	// Starts the menu with this profile saved, as a returning player.
	static void StartWith(int coins = 0, int gems = 0, System.Action<UserModel> profile = null)
	{
		// The profile reaches the menu only through SaveLocal and Restart, so these values behave
		// like a returning player's save.
		UserModel.instance.coins.Earn(coins);
		UserModel.instance.gems.Earn(gems);
		if (profile != null) profile(UserModel.instance);
		UserModel.instance.SaveLocal();
		Restart();
		Load("ScreenTest");
		Step(2);
	}

	static List<ScrollableContentInfo> Tiles(ScrollableContentPanel panel)
	{
		return panel.contentPanel.GetComponentsInChildren<ScrollableContentInfo>().ToList();
	}

	static void OpenCategory(string name)
	{
		Click("StoreButton");
		// Single fails if the category title is missing or listed twice.
		Click(Tiles(Store.categoryMenu.contentPanel).Single(t => t.title.text == name));
	}

	static ItemScrollableContentInfo Tile(string itemName)
	{
		// Searches itemsContentInfo of the item menu, and Single requires exactly one tile with
		// this name.
		return Store.itemMenu.itemsContentInfo.Single(t => t.title.text == itemName);
	}

	/// <summary>
	/// Null when no modal is open, so a text assertion fails instead of reading a hidden panel's
	/// old text.
	/// </summary>
	static string ModalText { get { return ModalPanel.IsActive() ? ModalPanel.Instance().question.text : null; } }

	[Fact]
	public void StoreListsTheConfigsCategoriesAndItems()
	{
		StartWith();
		Click("StoreButton");
		var config = ItemConfig.instance;
		Assert.True(Store.storePanel.activeInHierarchy);
		// The order counts, since Assert.Equal on sequences compares element by element.
		Assert.Equal(new[] { "COINS", "GEMS", "BALLS", "COURTS", "SHOES", "CAPES", "MOVES" }, Tiles(Store.categoryMenu.contentPanel).Select(t => t.title.text));

		Click(Tiles(Store.categoryMenu.contentPanel).Single(t => t.title.text == "COURTS"));
		Assert.False(Store.categoryMenu.gameObject.activeSelf);
		Assert.Equal("COURTS", Store.itemMenu.title.text);
		Assert.Equal(config.courts.Select(c => c.name), Tiles(Store.itemMenu.contentPanel).Select(t => t.title.text));
		// A tile shows state 1 when owned from the start and 0 when locked with a price, here 800.
		Assert.Equal(1, Tile("Wood Court").stateButton.currentState);
		Assert.Equal(0, Tile("Street Court").stateButton.currentState);
		Assert.Equal("800", Tile("Street Court").priceText.text);
	}

	[Fact]
	public void BuyingWithCoinsUnlocksAndSaves_RefusedWhenShortOffersCoinShop()
	{
		// The 600 coins cover the Fire Ball and leave 100, so the price is 500. That leaves too
		// little for the 800 Street Court later.
		StartWith(coins: 600);
		OpenCategory("BALLS");
		Click(Tile("Fire Ball"));
		Assert.Equal("Fire Ball", ModalText);
		Yes();

		Assert.Equal(100, UserModel.instance.coins.GetAmount());
		Assert.Equal(1, Tile("Fire Ball").stateButton.currentState);
		Assert.Equal("Unlocked", ModalPanel.Instance().header.text);
		Restart();
		Assert.True(UserModel.instance.unlockedBallSurfaces.IsUnlocked(2));
		Assert.Equal(100, UserModel.instance.coins.GetAmount());

		Load("ScreenTest");
		Step(2);
		OpenCategory("COURTS");
		Click(Tile("Street Court"));
		Yes();
		// The refusal replaces the modal text without spending or unlocking anything, and the next
		// Yes jumps to the COINS shop.
		Assert.Contains("Not enough", ModalText);
		Assert.Equal(100, UserModel.instance.coins.GetAmount());
		Assert.False(UserModel.instance.unlockedCourtFloors.IsUnlocked(2));
		Yes();
		Assert.Equal("COINS", Store.itemMenu.title.text);
	}

	[Fact]
	public void BuyingWithGemsSpendsThem_RefusedWhenShortOffersGemShop()
	{
		// The 20 gems buy the Ice Ball exactly, leaving none for the Red Cape below.
		StartWith(gems: 20);
		OpenCategory("BALLS");
		Click(Tile("Ice Ball"));
		Yes();
		Assert.Equal(0, UserModel.instance.gems.GetAmount());
		Assert.True(UserModel.instance.unlockedBallSurfaces.IsUnlocked(3));
		Yes();

		Click("StoreBack");
		Click(Tiles(Store.categoryMenu.contentPanel).Single(t => t.title.text == "CAPES"));
		Click(Tile("Red Cape"));
		Yes();
		Assert.Contains("GEMS", ModalText);
		Yes();
		Assert.Equal("GEMS", Store.itemMenu.title.text);
		Assert.False(UserModel.instance.unlockedCapes.IsUnlocked(1));
	}

	[Fact]
	public void CashPurchaseIsRefused_ACompletedOneGrantsThroughUnlockSpecialItem()
	{
		StartWith();
		OpenCategory("GEMS");
		Assert.Equal(0, Tile("Remove Ads").stateButton.currentState);
		Click(Tile("50 Gems"));
		Yes();
		Click(Tile("Remove Ads"));
		Yes();
		// Both cash purchases fail and are recorded in order. CompletePurchaseForTest then grants
		// each one as a finished purchase would.
		Assert.Equal(new[] { "gems_small", "removeads" }, Purchaser.FailedPurchases);
		Assert.Equal(0, UserModel.instance.gems.GetAmount());

		Purchaser.CompletePurchaseForTest("gems_small");
		Assert.Equal(50, UserModel.instance.gems.GetAmount());
		Purchaser.CompletePurchaseForTest("removeads");
		Assert.True(UserModel.instance.IsRemoveAds);
		Load("ScreenTest");
		Step();
		// With remove-ads owned, reloading the scene shows no ad at all.
		Assert.Empty(IronSource.Shown);
		Restart();
		Assert.Equal(50, UserModel.instance.gems.GetAmount());
	}

	[Fact]
	public void RewardedVideoPurchasePaysTheItem()
	{
		StartWith();
		OpenCategory("COINS");
		Assert.Equal("FREE", Tile("100 Coins").buyText.text);
		Click(Tile("100 Coins"));
		Assert.Equal("WATCH VIDEO", ModalPanel.Instance().yesButton.GetComponentInChildren<Text>().text);
		Yes();
		Assert.Contains("rewarded:coins_video", IronSource.Shown);
		Assert.Equal(100, UserModel.instance.coins.GetAmount());
	}

	[Fact]
	public void EquipAndUnequipGoBackSaving()
	{
		// Both balls are owned but neither is equipped. Clicking an owned tile equips it and
		// returns to the category menu.
		StartWith(profile: u => { u.unlockedBallSurfaces.Unlock(2); u.unlockedBallSurfaces.Unlock(3); });
		OpenCategory("BALLS");
		Click(Tile("Ice Ball"));
		Assert.Equal(3, UserModel.instance.activeBallSurfaceItemID);
		Assert.True(Store.categoryMenu.gameObject.activeSelf);
		Assert.False(Store.itemMenu.gameObject.activeSelf);

		Click(Tiles(Store.categoryMenu.contentPanel).Single(t => t.title.text == "BALLS"));
		Assert.Equal(new[] { "Ice Ball", "Fire Ball" }, Store.itemMenu.itemsContentInfo.Select(t => t.title.text));
		// The equipped Ice Ball is now listed first, with state 2.
		Assert.Equal(2, Tile("Ice Ball").stateButton.currentState);
		Restart();
		Assert.Equal(3, UserModel.instance.activeBallSurfaceItemID);

		Load("ScreenTest");
		Step(2);
		OpenCategory("BALLS");
		Click(Tile("Ice Ball"));
		// Clicking the equipped tile again unequips it, setting the active ID back to 0, and that
		// is saved too.
		Assert.Equal(0, UserModel.instance.activeBallSurfaceItemID);
		Restart();
		Assert.Equal(0, UserModel.instance.activeBallSurfaceItemID);
	}

	[Fact]
	public void UnlockedMovePreviews()
	{
		StartWith(profile: u => u.unlockedMoves.Unlock(1));
		OpenCategory("MOVES");
		Click(Tile("Windmill Dunk"));
		Assert.Equal("UNLOCKED", ModalPanel.Instance().header.text);
		Assert.Equal("Windmill Dunk", ModalText);
	}

	[Fact]
	public void BackReturnsToCategoriesThenClosesTheStoreSaving()
	{
		StartWith();
		OpenCategory("SHOES");
		// These coins are earned only after the saved start, so the value after Restart shows that
		// closing the store saves.
		UserModel.instance.coins.Earn(7);
		Assert.False(Find<AvatarLineup>().lineupCamera.activeSelf);
		Click("StoreBack");
		Assert.True(Store.categoryMenu.gameObject.activeSelf);
		Click("StoreBack");
		Assert.False(Store.storePanel.activeSelf);
		// The lineup camera is off while the store is open and comes back when it closes.
		Assert.True(Find<AvatarLineup>().lineupCamera.activeSelf);
		Restart();
		Assert.Equal(7, UserModel.instance.coins.GetAmount());
	}

	[Fact]
	public void TourArrowPointsAtTheFirstLockedBallOnceBallsWereVisited()
	{
		StartWith();
		Assert.False(TourManager.IsTourUnlocked(TourArea.visit_balls));
		// Opening the ball store directly unlocks visit_balls. After that, only the first locked
		// ball, Fire Ball, carries an arrow, and clicking it unlocks buy_ball.
		Click("BallStoreButton");
		Assert.True(TourManager.IsTourUnlocked(TourArea.visit_balls));
		var arrows = Store.itemMenu.itemsContentInfo.Where(t => t.GetComponentInChildren<ArrowPopup>() != null);
		Assert.Equal(new[] { "Fire Ball" }, arrows.Select(t => t.title.text));

		Click(Tile("Fire Ball"));
		Assert.True(TourManager.IsTourUnlocked(TourArea.buy_ball));
	}
}
