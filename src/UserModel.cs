/*
 * Holds the player's locally stored state (two capped currencies, active item ids and unlock
 * lists) as a lazily created shared instance. The first access to that instance triggers a load
 * through QUAVITIAPref. Reward methods look up payouts in RewardConfig, credit coins or gems, show
 * one ModalPanel per currency and save. Goal rewards are paid once per goal code, tracked in
 * unlockedGoals.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// responsible for data that will be stored locally
/// </summary>
[Serializable]
public class UserModel
{

	static UserModel _instance = null;

    //#################################################################################
    //Rewards | currencies
    public Currency coins;
    public Currency gems;


    //#################################################################################
    //Items
    public int activeBallSurfaceItemID; //this is the currently active ball surface being used;
    public int activeCourtFloorItemID;  //currently active court floor being used;

    public event Action<int> onActiveShoeItemIDChanged;

    int _activeShoeItemID;
    /// <summary>
    /// Every assignment raises onActiveShoeItemIDChanged, even when the value is unchanged.
    /// </summary>
    public int activeShoeItemID
    {
        set{
            _activeShoeItemID = value; 
            if (onActiveShoeItemIDChanged != null)
                onActiveShoeItemIDChanged (value);
        }
        get{ return _activeShoeItemID; }
    }
    public int activeCapeItemID;

    /// <summary>
    /// Read from PlayerPrefs on each access rather than stored in this model, so Reset's
    /// PlayerPrefs.DeleteAll turns it back to false.
    /// </summary>
    public bool IsRemoveAds { get { return PlayerPrefs.GetInt("removeAds", 0) == 1; } }

    public Unlockable unlockedBallSurfaces;
    public Unlockable unlockedCourtFloors;
    public Unlockable unlockedShoes;
    public Unlockable unlockedCapes;
    public Unlockable unlockedMoves;
    public UnlockableCode unlockedCodes;
    public UnlockableString unlockedGoals;
    public UnlockableTrophy unlockedTrophies;
    public UnlockableString unlockedTours;

    //#################################################################################
    //Constructor
    public UserModel() {

        // Coins start at 0 and cap at 9999999; gems start at 0 and cap at 9999.
        coins = new Currency(0,9999999);        
        gems = new Currency(0, 9999);

        unlockedBallSurfaces = new Unlockable();
        unlockedCourtFloors = new Unlockable();
        unlockedShoes = new Unlockable();
        unlockedCapes = new Unlockable();
        unlockedMoves = new Unlockable();
        unlockedCodes = new UnlockableCode();
        unlockedGoals = new UnlockableString();
        unlockedTrophies = new UnlockableTrophy();
        unlockedTours = new UnlockableString ();
    }

    //#################################################################################

    public static UserModel instance{
        get{
			if(_instance == null){
				_instance = new UserModel();
				// _instance is set before LoadLocal runs, so any access to instance during the
				// load gets this same object instead of creating another.
				_instance.LoadLocal();
			}
			return _instance;
		}
		set{ _instance = value; }
	}
	
	#region persistence

	/// <summary>
	/// Loading is delegated to QUAVITIAPref. The callback, when given, receives the load status.
	/// </summary>
	public void LoadLocal(System.Action<DataStatus> callback = null){
        QUAVITIAPref.LoadUserModel(callback);
    }

    public void SaveLocal(System.Action<DataStatus> callback = null)
    {
        QUAVITIAPref.SaveUserModel(callback);
    }
    /// <summary>
    /// Order matters: the stored model is reset, then the currencies go back to their default
    /// amounts, then the model is reloaded, and finally every PlayerPrefs key is deleted, including
    /// removeAds.
    /// </summary>
    public void Reset() {

        QUAVITIAPref.ResetUserModel();

        coins.Reset();
        gems.Reset();

       QUAVITIAPref.LoadUserModel();

       PlayerPrefs.DeleteAll();

    }


	#endregion


	#region Rewards

	/// <summary>
	/// Credits the coins and shows them in a panel with the configured coin image and the reward's
	/// own message and header. It then saves through the shared instance.
	/// </summary>
	private void RewardCoin(Rewardable reward, string header = "")
	{
		coins.Earn (reward.coins);

        RewardModel model = RewardConfig.instance.coinReward;


        ModalPanel.Show(reward.coinMessage, model.image.LoadAsSprite() , null, null, null, "OK", null, null, reward.coinHeader, "collect_coin");

        UserModel.instance.SaveLocal();
	}


	private void RewardGem(Rewardable reward, string header = "")
	{
		gems.Earn(reward.gems);

        RewardModel model = RewardConfig.instance.gemReward;

        ModalPanel.Show (reward.gemMessage, model.image.LoadAsSprite(), null, null, null, "OK", null, null, reward.gemHeader, "collect_gem");     

        UserModel.instance.SaveLocal();

    }

    /// <summary>
    /// Coins and gems are paid independently, each with its own panel and save. The RewardConfig
    /// cache is cleared even when the code has no reward.
    /// </summary>
    public void RewardViaCode(string code)
    {
        Rewardable rewardable = RewardConfig.instance.GetReward(code);
        if(rewardable != null)
        {
            Debug.Log("REWARD");
            if(rewardable.coins > 0)
            {
                RewardCoin(rewardable);
            }

            if(rewardable.gems > 0)
            {
                RewardGem(rewardable);
            }
        }

        RewardConfig.ClearCache();
    }

    public void RewardGoal(Teams team, CupType conference, int difficulty)
    {
        // The goal code joins team and conference with no dash; for example, difficulty 2 gives
        // <team><conference>-2.
        string goalCode = team.ToString() + conference.ToString() + "-" + difficulty.ToString();
        Debug.Log(goalCode);
        if(!unlockedGoals.IsUnlocked(goalCode))
        {
            unlockedGoals.Unlock(goalCode);

            // The first-time reward is looked up under a code with the literal <TEAM> prefix, so
            // it is shared by every team for that conference and difficulty.
            string rewardString = "<TEAM>" + conference.ToString() + "-" + difficulty.ToString();
            RewardGoalViaRewardCode(rewardString);
        }

        // Runs on every call, so this conference-and-difficulty reward is paid again each time,
        // unlike the one-time goal reward above.
        string code = conference.ToString() + "-" + difficulty.ToString();
        RewardViaCode(code);
    }

    public void RewardGoalViaCode(string goalCode)
    {
        if(!unlockedGoals.IsUnlocked(goalCode))
        {
            // The goal is marked before paying, and it is saved only if a coin or gem reward
            // triggers SaveLocal.
            unlockedGoals.Unlock(goalCode);

            Rewardable rewardable = RewardConfig.instance.GetGoalReward(goalCode);
            if (rewardable != null)
            {
                if (rewardable.coins > 0)
                {
                    RewardCoin(rewardable);
                }

                if (rewardable.gems > 0)
                {
                    RewardGem(rewardable);
                }
            }

            RewardConfig.ClearCache();
        }
    }

    private void RewardGoalViaRewardCode(string code)
    {
        Rewardable rewardable = RewardConfig.instance.GetGoalReward(code);
        if (rewardable != null)
        {
            if (rewardable.coins > 0)
            {
                RewardCoin(rewardable);
            }

            if (rewardable.gems > 0)
            {
                RewardGem(rewardable);
            }
        }

        RewardConfig.ClearCache();
    }


    #endregion



    //#################################################################################
    //Helper methods

    public bool HasPurchasedAnyItem() {
        // Only the five item unlock lists count; codes, goals, trophies and tours do not.
        if (unlockedBallSurfaces.unlocks.Count > 0)
            return true;

        if (unlockedCourtFloors.unlocks.Count > 0)
            return true;

        if (unlockedShoes.unlocks.Count > 0)
            return true;

        if (unlockedCapes.unlocks.Count > 0)
            return true;

        if (unlockedMoves.unlocks.Count > 0)
            return true;

        return false;
    }

    public List<MovesItem> GetLockedMovesItems(){
        List<MovesItem> allMoves = ItemConfig.instance.moves;
        List<MovesItem> lockedMoves = new List<MovesItem>();
        // Keeps ItemConfig's order and returns a new list, which is empty when every move is
        // unlocked.
        for (int i = 0, count = allMoves.Count; i < count; i++) {
            MovesItem move = allMoves [i];
            bool isUnlocked = unlockedMoves.IsUnlocked (move.id);
            if (!isUnlocked)
                lockedMoves.Add (move);
        }
        return lockedMoves;
    }

}
