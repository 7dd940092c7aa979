using System.Collections.Generic;
using UnityEngine;

// Coin and gem rewards by code (rewards) and one-time goal rewards by goal code (goalRewards),
// read from Resources "Rewards/Rewards".
public class RewardConfig : ScriptableObject
{
    private static RewardConfig _instance;

    public RewardModel coinReward;
    public RewardModel gemReward;
    public List<Rewardable> rewards;
    public List<Rewardable> goalRewards;

    public static RewardConfig instance
    {
        get
        {
            if (_instance == null) _instance = Resources.Load<RewardConfig>("Rewards/Rewards");
            return _instance;
        }
    }

    public static void ClearCache()
    {
        Resources.UnloadAsset(_instance);
        _instance = null;
    }

    public Rewardable GetReward(string code)
    {
        return rewards.Find(r => r.code == code);
    }

    public Rewardable GetGoalReward(string code)
    {
        return goalRewards.Find(r => r.code == code);
    }

    // The reward for winning a cup, e.g. "GOVERNORS_CUP-2".
    public Rewardable GetReward(CupType cup, int difficulty)
    {
        return GetReward(cup.ToString() + "-" + difficulty);
    }

    // The first-time bonus of any team winning a cup, e.g. "<TEAM>GOVERNORS_CUP-2".
    public Rewardable GetGoalReward(CupType cup, int difficulty)
    {
        return GetGoalReward("<TEAM>" + cup.ToString() + "-" + difficulty);
    }
}
