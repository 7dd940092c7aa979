/*
 * Holds animator parameter hashes computed once from their names, plus a list of usable move ids
 * for each category. EvaluateUnlockedMoves fills each list with ids 1 through that category's max,
 * minus those UserModel reports as locked for the category, and skips later calls until
 * isLocksEvaluated is cleared. The Get methods pick a uniformly random entry from one list, so
 * EvaluateUnlockedMoves must have run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerAnimatorHash
{
    public int Idle = Animator.StringToHash("Idle");
    public int jumper_jump = Animator.StringToHash("jumper_jump");
    public int rebound_fall = Animator.StringToHash("rebound_fall");
    public int rebound_jump = Animator.StringToHash("rebound_jump");
    public int block = Animator.StringToHash("block");
    public int jump_reach = Animator.StringToHash("jump_reach");
    public int dunk_hang = Animator.StringToHash("dunk_hang");
    public int dunk_slam = Animator.StringToHash("dunk_slam");
    public int slam_id = Animator.StringToHash("slam_id");
    public int dunk_launch = Animator.StringToHash("dunk_launch");
    public int dunk_id = Animator.StringToHash("dunk_id");
    public int shot_release = Animator.StringToHash("shot_release");
    public int shot_launch = Animator.StringToHash("shot_launch");
    public int steal = Animator.StringToHash("steal");
    public int passing = Animator.StringToHash("passing");
    public int pass_id = Animator.StringToHash("pass_id");
    public int win_taunt = Animator.StringToHash("win_taunt");
    public int win_taunt_id = Animator.StringToHash("win_taunt_id");
    public int layup_launch = Animator.StringToHash("layup_launch");
    public int layup_id = Animator.StringToHash("layup_id");
    public int knockback_fall = Animator.StringToHash("knockback_fall");
    public int knockback = Animator.StringToHash("knockback");
    public int push = Animator.StringToHash("push");
    public int crossover = Animator.StringToHash("crossover");
    public int crossover_id = Animator.StringToHash("crossover_id");
    public int isMirror = Animator.StringToHash("isMirror");
    public int pump_fake = Animator.StringToHash("pump_fake");
    public int AxisY = Animator.StringToHash("AxisY");
    public int speed = Animator.StringToHash("speed");
    public int stance = Animator.StringToHash("stance");
    public int sidespeed = Animator.StringToHash("sidespeed");
    public int forwardspeed = Animator.StringToHash("forwardspeed");
    public int ball_handle = Animator.StringToHash("ball_handle");
    public int grounded = Animator.StringToHash("grounded");
    public int has_ball = Animator.StringToHash("has_ball");
    public int running = Animator.StringToHash("running");

    public int ballZ = Animator.StringToHash("ballZ");
    public int ballY = Animator.StringToHash("ballY");
    public int ballX = Animator.StringToHash("ballX");
    public int dribble_id = Animator.StringToHash("dribble_id");
    public int shot_id = Animator.StringToHash("shot_id");
    /// <summary>
    /// Each max is the highest id in its category; ids start at 1, so a max of 36 allows dunk ids 1
    /// to 36.
    /// </summary>
    public int maxDunkId = 36;
    public int maxCrossoverId = 4;
    public int maxDribbleId = 6;
    public int maxShotId = 5;
    public int maxLayupId = 6;
    public int maxTauntId = 24;


    public List<int> unlockedDunks;
    public List<int> unlockedCrossovers;
    public List<int> unlockedDribbles;
    public List<int> unlockedShots;
    public List<int> unlockedLayups;
    public List<int> unlockedTaunts;

    /// <summary>
    /// Set by EvaluateUnlockedMoves; clearing it makes the next call rebuild all six lists.
    /// </summary>
    public bool isLocksEvaluated = false;

    public void EvaluateUnlockedMoves()
    {
        // Repeated calls return early, so lock changes are picked up only after isLocksEvaluated
        // is reset.
        if (isLocksEvaluated)
            return;

        // Each category drops the ids of its own locked moves.
        var lockedMovesItems = UserModel.instance.GetLockedMovesItems();

        unlockedDunks = EvaluateUnlockedMove(lockedMovesItems, maxDunkId, MoveCategory.Dunk);
        unlockedCrossovers = EvaluateUnlockedMove(lockedMovesItems, maxCrossoverId, MoveCategory.Crossover);
        unlockedDribbles = EvaluateUnlockedMove(lockedMovesItems, maxDribbleId, MoveCategory.Dribble);
        unlockedShots = EvaluateUnlockedMove(lockedMovesItems, maxShotId, MoveCategory.Jumpshot);
        unlockedLayups = EvaluateUnlockedMove(lockedMovesItems, maxLayupId, MoveCategory.Layup);
        unlockedTaunts = EvaluateUnlockedMove(lockedMovesItems, maxTauntId, MoveCategory.Taunt);

        isLocksEvaluated = true;
    }

    /// <summary>
    /// Example: max 4 with locked items (Crossover, 2) and (Dunk, 3) gives [1, 3, 4] for Crossover,
    /// because the dunk entry does not match the category. Locked ids outside 1 to max have no
    /// effect, and duplicate locked entries change nothing. The cost is max times the number of
    /// locked items.
    /// </summary>
    private List<int> EvaluateUnlockedMove(List<MovesItem> lockedMoves, int max, MoveCategory moveCategory)
    {
        var unlocks = new List<int>();

        for (int i = 1, imax = max + 1; i < imax; i++)
        {
            bool isLocked = false;
            for (int j = 0, jmax = lockedMoves.Count; j < jmax; j++)
            {
                if (i == lockedMoves[j].moveId && lockedMoves[j].moveCategory == moveCategory)
                {
                    isLocked = true;
                    break;
                }
            }

            if (!isLocked)
            {
                unlocks.Add(i);
            }
        }

        return unlocks;
    }

    /// <summary>
    /// The integer Random.Range excludes its upper bound, so every index is in range. If every move
    /// in the category is locked, the list is empty, Range returns 0 and indexing throws
    /// ArgumentOutOfRangeException; before evaluation the list is null.
    /// </summary>
    public int GetDunkId()
    {
        return unlockedDunks[Random.Range(0, unlockedDunks.Count)];
    }

    public int GetCrossoverId()
    {
        return unlockedCrossovers[Random.Range(0, unlockedCrossovers.Count)];
    }

    public int GetDribbleId()
    {
        return unlockedDribbles[Random.Range(0, unlockedDribbles.Count)];
    }

    public int GetShotId()
    {
        return unlockedShots[Random.Range(0, unlockedShots.Count)];
    }

    public int GetLayupId()
    {
        return unlockedLayups[Random.Range(0, unlockedLayups.Count)];
    }

    public int GetTauntId()
    {
        return unlockedTaunts[Random.Range(0, unlockedTaunts.Count)];
    }
}
