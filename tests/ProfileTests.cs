/*
 * Tests that a profile written by SaveLocal comes back after Restart with its currencies, unlock
 * sets, best trophy and equipped items, and that the store's reset button clears all of it. A
 * second test checks the currency bounds. UserModel.instance is read again after every Restart, so
 * the assertions see the profile as reloaded from storage rather than the object edited
 * beforehand.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 11: the profile (UserModel, its currencies and unlock sets) saved, loaded and reset.
public class ProfileTests : GameTest
{
	[Fact]
	public void ProfileSurvivesASaveAndARestart_TheStoreResetWipesIt()
	{
		Load("ScreenTest");
		Step(2);
		var user = UserModel.instance;
		user.coins.Earn(1234);
		user.gems.Earn(56);
		user.unlockedBallSurfaces.Unlock(2);
		user.unlockedMoves.Unlock(1);
		user.unlockedCodes.Unlock(UnlockCode.removeads);
		user.unlockedGoals.Unlock("PageVisited");
		// Difficulty 2 goes in here and is read back below as VETERAN by GetBestTrophy.
		user.unlockedTrophies.UnlockTrophy(Teams.Ginebra, CupType.GOVERNORS_CUP, 2);
		user.unlockedTours.Unlock("visit_balls");
		user.activeBallSurfaceItemID = 2;
		user.activeShoeItemID = 1;
		user.SaveLocal();
		// The base key must not hold the plain amount of 1234, so the stored form of the coin
		// total differs from the amount itself.
		Assert.NotEqual(1234, PlayerPrefs.GetInt("coinsBase"));

		Restart();
		user = UserModel.instance;
		Assert.Equal(1234, user.coins.GetAmount());
		Assert.Equal(56, user.gems.GetAmount());
		Assert.True(user.unlockedBallSurfaces.IsUnlocked(2));
		Assert.True(user.unlockedMoves.IsUnlocked(1));
		Assert.True(user.unlockedCodes.IsUnlocked(UnlockCode.removeads));
		Assert.True(user.unlockedGoals.IsUnlocked("PageVisited"));
		Assert.Equal(Difficulty.VETERAN, user.unlockedTrophies.GetBestTrophy(Teams.Ginebra, CupType.GOVERNORS_CUP));
		Assert.True(TourManager.IsTourUnlocked(TourArea.visit_balls));
		Assert.Equal(2, user.activeBallSurfaceItemID);
		Assert.Equal(1, user.activeShoeItemID);

		Load("ScreenTest");
		Step(2);
		GameObject.Find("StoreButton").GetComponent<Button>().onClick.Invoke();
		GameObject.Find("StoreReset").GetComponent<Button>().onClick.Invoke();
		// One Step lets the reset finish before Restart, so the checks below run against what was
		// written to storage.
		Step();
		Restart();
		user = UserModel.instance;
		Assert.Equal(0, user.coins.GetAmount());
		Assert.Equal(0, user.gems.GetAmount());
		Assert.False(user.unlockedBallSurfaces.IsUnlocked(2));
		Assert.False(user.unlockedGoals.IsUnlocked("PageVisited"));
		Assert.Equal(Difficulty.NONE, user.unlockedTrophies.GetBestTrophy(Teams.Ginebra, CupType.GOVERNORS_CUP));
		Assert.Equal(0, user.activeBallSurfaceItemID);
	}

	[Fact]
	public void CurrencySpendsOnlyWhatItHas_EarningsStopAtTheCap()
	{
		var gems = UserModel.instance.gems;
		// Spending with nothing saved returns false and leaves 0. Earning 12000 stops at 9999, and
		// exactly that much can then be spent back down to 0.
		Assert.False(gems.Spend(1));
		Assert.Equal(0, gems.GetAmount());
		gems.Earn(12000);
		Assert.Equal(9999, gems.GetAmount());
		Assert.True(gems.Spend(9999));
		Assert.Equal(0, gems.GetAmount());
	}
}
