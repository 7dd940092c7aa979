/*
 * Tracks unlocked ids as lists of ints, strings or UnlockCode values, each kept free of
 * duplicates. Each list is saved as one comma-joined string that ConvertFromString parses back.
 * UnlockableTrophy builds on the string list, turning a team, cup and difficulty into one id and
 * finding the highest difficulty earned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UnlockableTrophy : UnlockableString
{
    public UnlockableTrophy()
    {
    }

    /// <summary>
    /// Checks from HARDCORE down to ROOKIE and returns the first trophy found, so a player holding
    /// both VETERAN and HARDCORE gets HARDCORE. With none it returns NONE.
    /// </summary>
    public Difficulty GetBestTrophy(Teams team, CupType cupType)
    {
        if (IsUnlockedTrophy(team, cupType, (int)Difficulty.HARDCORE))
        {
            return Difficulty.HARDCORE;
        }

        if (IsUnlockedTrophy(team, cupType, (int)Difficulty.LEGEND))
        {
            return Difficulty.LEGEND;
        }

        if (IsUnlockedTrophy(team, cupType, (int)Difficulty.VETERAN))
        {
            return Difficulty.VETERAN;
        }

        if (IsUnlockedTrophy(team, cupType, (int)Difficulty.ROOKIE))
        {
            return Difficulty.ROOKIE;
        }

        return Difficulty.NONE;
    }

    public bool IsUnlockedTrophy(Teams team, CupType cupType, int difficulty)
    {
        string trophyId = GetTrophyId(team, cupType, difficulty);
        return IsUnlocked(trophyId);
    }

    private string GetTrophyId(Teams team, CupType cupType, int difficulty)
    {
        // Gives ids such as <team>-<cup>-3 for difficulty 3, built from the enum names, so
        // UnlockTrophy and IsUnlockedTrophy must receive the same three values to match.
        return team.ToString() + "-" + cupType.ToString() + "-" + difficulty.ToString();
    }

    public void UnlockTrophy(Teams team, CupType cupType, int difficulty)
    {
        string trophyId = GetTrophyId(team, cupType, difficulty);
        Unlock(trophyId);
    }
}

[Serializable]
public class UnlockableCode
{
    public List<UnlockCode> unlocks;

    public UnlockableCode()
    {
        unlocks = new List<UnlockCode>();
    }

    /// <summary>
    /// Builds a new list of the enum names on each access, so changes to it do not reach unlocks.
    /// </summary>
    public List<string> unlockStrings
    {
        get
        {
            List<string> output = new List<string>();
            for (int i = 0, iMax = unlocks.Count; i < iMax; i++)
            {
                output.Add(unlocks[i].ToString());
            }

            return output;
        }
    }

    /// <summary>
    /// Joins with commas and no trailing one: two entries give "A,B", and an empty list gives an
    /// empty string.
    /// </summary>
    public string ConvertToString()
    {
        string output = string.Empty;

        for (int i = 0, iMax = unlocks.Count; i < iMax; i++)
        {
            output += unlocks[i].ToString();

            if (i < iMax - 1)
            {
                output += ",";
            }
        }

        return output;
    }

    public void ConvertFromString(string data)
    {
        // A null input leaves the current list untouched, while an empty string clears it.
        if (data == null)
        {
            return;
        }


        unlocks.Clear();
        string[] split = data.Split(',');

        for (int i = 0, iMax = split.Length; i < iMax; i++)
        {
            // Empty pieces, as from "A,,B" or a trailing comma, are skipped.
            if (!string.IsNullOrEmpty(split[i]))
            {
                // Enum.Parse throws on a name that is not an UnlockCode member, leaving the list
                // holding only the entries parsed before it.
                unlocks.Add((UnlockCode)Enum.Parse(typeof(UnlockCode), split[i]));
            }
        }
    }

    public bool IsUnlocked(UnlockCode id)
    {
        for (int i = 0, iMax = unlocks.Count; i < iMax; i++)
        {
            if (unlocks[i] == id)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Adds id only when absent, which keeps ConvertToString free of repeated names.
    /// </summary>
    public void Unlock(UnlockCode id)
    {
        bool found = false;

        for (int i = 0, iMax = unlocks.Count; i < iMax; i++)
        {
            if (unlocks[i] == id)
            {
                found = true;
                break;
            }
        }

        if (!found)
        {
            unlocks.Add(id);
        }
    }
}

[Serializable]
public class UnlockableString
{
    public List<string> unlocks;

    public UnlockableString()
    {
        unlocks = new List<string>();
    }

    /// <summary>
    /// An id containing a comma comes back as several ids after ConvertFromString.
    /// </summary>
    public string ConvertToString()
    {
        string output = string.Empty;

        for (int i = 0, iMax = unlocks.Count; i < iMax; i++)
        {
            output += unlocks[i].ToString();

            if (i < iMax - 1)
            {
                output += ",";
            }
        }

        return output;
    }

    public void ConvertFromString(string data)
    {
        if (data == null)
        {
            return;
        }


        unlocks.Clear();
        string[] split = data.Split(',');

        for (int i = 0, iMax = split.Length; i < iMax; i++)
        {
            if (!string.IsNullOrEmpty(split[i]))
            {
                unlocks.Add(split[i]);
            }
        }
    }

    /// <summary>
    /// Uses ordinal string equality, so ids differing only in case are distinct.
    /// </summary>
    public bool IsUnlocked(string id)
    {
        for (int i = 0, iMax = unlocks.Count; i < iMax; i++)
        {
            if (unlocks[i] == id)
            {
                return true;
            }
        }

        return false;
    }

    public void Unlock(string id)
    {
        bool found = false;

        for (int i = 0, iMax = unlocks.Count; i < iMax; i++)
        {
            if (unlocks[i] == id)
            {
                found = true;
                break;
            }
        }

        if (!found)
        {
            unlocks.Add(id);
        }
    }
}

[Serializable]
public class Unlockable
{
    public List<int> unlocks;

    public Unlockable()
    {
        unlocks = new List<int>();
    }

    /// <summary>
    /// For example, [3, 12] gives "3,12".
    /// </summary>
    public string ConvertToString()
    {
        string output = string.Empty;

        for (int i = 0, iMax = unlocks.Count; i < iMax; i++)
        {
            output += unlocks[i];

            if (i < iMax - 1)
            {
                output += ",";
            }
        }

        return output;
    }

    public void ConvertFromString(string data)
    {
        if (data == null)
        {
            return;
        }


        unlocks.Clear();
        string[] split = data.Split(',');

        for (int i = 0, iMax = split.Length; i < iMax; i++)
        {
            int parseId;
            // Pieces that are not valid integers, including empty ones, are dropped silently, so
            // "3,x,12" loads as [3, 12].
            bool success = int.TryParse(split[i], out parseId);
            if (success)
            {
                unlocks.Add(parseId);
            }
        }
    }

    /// <summary>
    /// Linear scan, so the cost grows with the number of unlocks.
    /// </summary>
    public bool IsUnlocked(int id)
    {
        for (int i = 0, iMax = unlocks.Count; i < iMax; i++)
        {
            if (unlocks[i] == id)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Duplicate ids are ignored, and the order of first unlock is kept.
    /// </summary>
    public void Unlock(int id)
    {
        bool found = false;

        for (int i = 0, iMax = unlocks.Count; i < iMax; i++)
        {
            if (unlocks[i] == id)
            {
                found = true;
                break;
            }
        }

        if (!found)
        {
            unlocks.Add(id);
        }
    }
}
