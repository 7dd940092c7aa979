/*
 * Fills five conference entries with the coins and gems still to be earned for the current team at
 * one difficulty, plus a trophy flag. It also keeps exactly one entry's highlight turned on when
 * an entry is clicked.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConferenceItemSelector : MonoBehaviour {
    public int difficulty;
    public Teams team;
    public List<ConferenceItem> items;

    private void OnEnable()
    {
        // Read on every enable, before any Setup call, because the trophy check and the goal key
        // both depend on it.
        team = CampaignManager.instance.CurrentTeam;

        // The list must hold at least five entries, and its order decides which cup each entry
        // shows.
        Setup(items[0], CupType.ALLFILIPINO_CUP, difficulty);
        Setup(items[1], CupType.GOVERNORS_CUP, difficulty);
        Setup(items[2], CupType.COMMISSIONERS_CUP, difficulty);
        Setup(items[3], CupType.RENRIVIK_CUP, difficulty);
        Setup(items[4], CupType.CHRISTMAS_CUP, difficulty);
    }

    void Setup(ConferenceItem _item, CupType _conference, int _difficulty)
    {
        var reward = RewardConfig.instance.GetReward(_conference, _difficulty);
        var goalReward = RewardConfig.instance.GetGoalReward(_conference, _difficulty);

        bool hasTrophy = false;
        if (UserModel.instance.unlockedTrophies.IsUnlockedTrophy(team, _conference, _difficulty)) {
            hasTrophy = true;
        }
        if (goalReward != null) {
            // The key joins the team name, the cup name, a dash and the difficulty, so
            // GOVERNORS_CUP at difficulty 2 gives the team name followed by "GOVERNORS_CUP-2".
            // Once that goal is unlocked, its reward is dropped so it is not offered again.
            string key = "" + team + _conference + "-" + _difficulty;
            if (UserModel.instance.unlockedGoals.IsUnlocked(key)) {
                goalReward = null;
            }
        }

        // A null reward adds nothing, so with both rewards null the entry shows 0 coins and 0
        // gems.
        int _coin = 0;
        int _gem = 0;

        if (reward != null) {
            _coin += reward.coins;
            _gem += reward.gems;
        }

        if (goalReward != null) {
            _coin += goalReward.coins;
            _gem += goalReward.gems;
        }
            // Underscores become spaces, so GOVERNORS_CUP is shown as "GOVERNORS CUP".
            _item.Setup(_coin, _gem, _conference.ToString().Replace("_", " "), hasTrophy);
    }

    public void OnClick(ConferenceItem item)
    {
        Debug.Log(item.gameObject.name);
        foreach (var i in items) {
            // Entries are matched by GameObject name, so every entry that shares the clicked name
            // is highlighted.
            if (item.gameObject.name.Equals(i.gameObject.name)) {
                i.selected.gameObject.SetActive(true);
            } else {
                i.selected.gameObject.SetActive(false);
            }
        }
    }
}
