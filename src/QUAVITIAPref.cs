/*
 * Persists the profile and the settings through PlayerPrefs, one key per value. Currencies are
 * stored as a masked amount plus its mask, equipped item IDs as ints, unlock sets as strings, and
 * settings as ints and one float. Load and Save mirror each other key for key, so a key renamed in
 * one must also be renamed in the other. ResetUserModel rewrites the profile as a new player's and
 * saves it, while DeleteEverything wipes every key, settings included.
 */
using System;
using UnityEngine;

// Saves the player's profile (UserModel.instance) and the settings in PlayerPrefs and reads them back.
public static class QUAVITIAPref
{
    // No profile has been saved yet.
    public static bool IsFirstPlay
    {
        // Every SaveUserModel writes coinsMask, so its absence means no profile has been saved;
        // after DeleteEverything this is true again.
        get { return !PlayerPrefs.HasKey("coinsMask"); }
    }

    // Reads the saved profile into the existing UserModel.instance (this runs inside its getter),
    // then the settings. A missing unlock key reads as "", which clears that set.
    public static void LoadUserModel(Action<DataStatus> callback = null)
    {
        UserModel user = UserModel.instance;
        // A currency with no saved mask key keeps its current value.
        LoadCurrency("coins", user.coins);
        LoadCurrency("gems", user.gems);

        // Item IDs that were never saved read as 0.
        user.activeBallSurfaceItemID = PlayerPrefs.GetInt("activeBallSurfaceItemID", 0);
        user.activeCourtFloorItemID = PlayerPrefs.GetInt("activeCourtFloorItemID", 0);
        user.activeShoeItemID = PlayerPrefs.GetInt("activeShoeItemID", 0);
        user.activeCapeItemID = PlayerPrefs.GetInt("activeCapeItemID", 0);

        user.unlockedBallSurfaces.ConvertFromString(PlayerPrefs.GetString("unlockedBallSurfaces", ""));
        user.unlockedCourtFloors.ConvertFromString(PlayerPrefs.GetString("unlockedCourtFloors", ""));
        user.unlockedShoes.ConvertFromString(PlayerPrefs.GetString("unlockedShoes", ""));
        user.unlockedCapes.ConvertFromString(PlayerPrefs.GetString("unlockedCapes", ""));
        user.unlockedMoves.ConvertFromString(PlayerPrefs.GetString("unlockedMoves", ""));
        user.unlockedCodes.ConvertFromString(PlayerPrefs.GetString("unlockedCodes", ""));
        user.unlockedGoals.ConvertFromString(PlayerPrefs.GetString("unlockedGoals", ""));
        user.unlockedTrophies.ConvertFromString(PlayerPrefs.GetString("unlockedTrophies", ""));
        user.unlockedTours.ConvertFromString(PlayerPrefs.GetString("unlockedTours", ""));

        // Settings load last, inside the same call.
        LoadUserSettings();

        // The callback runs synchronously and always reports completed.
        if (callback != null) callback(DataStatus.completed);
    }

    public static void SaveUserModel(Action<DataStatus> callback = null)
    {
        UserModel user = UserModel.instance;
        SaveCurrency("coins", user.coins);
        SaveCurrency("gems", user.gems);

        PlayerPrefs.SetInt("activeBallSurfaceItemID", user.activeBallSurfaceItemID);
        PlayerPrefs.SetInt("activeCourtFloorItemID", user.activeCourtFloorItemID);
        PlayerPrefs.SetInt("activeShoeItemID", user.activeShoeItemID);
        PlayerPrefs.SetInt("activeCapeItemID", user.activeCapeItemID);

        PlayerPrefs.SetString("unlockedBallSurfaces", user.unlockedBallSurfaces.ConvertToString());
        PlayerPrefs.SetString("unlockedCourtFloors", user.unlockedCourtFloors.ConvertToString());
        PlayerPrefs.SetString("unlockedShoes", user.unlockedShoes.ConvertToString());
        PlayerPrefs.SetString("unlockedCapes", user.unlockedCapes.ConvertToString());
        PlayerPrefs.SetString("unlockedMoves", user.unlockedMoves.ConvertToString());
        PlayerPrefs.SetString("unlockedCodes", user.unlockedCodes.ConvertToString());
        PlayerPrefs.SetString("unlockedGoals", user.unlockedGoals.ConvertToString());
        PlayerPrefs.SetString("unlockedTrophies", user.unlockedTrophies.ConvertToString());
        PlayerPrefs.SetString("unlockedTours", user.unlockedTours.ConvertToString());
        // PlayerPrefs.Save writes everything to storage now rather than waiting for application
        // quit.
        PlayerPrefs.Save();

        if (callback != null) callback(DataStatus.completed);
    }

    // Puts the profile back to a new player's and saves that.
    public static void ResetUserModel()
    {
        UserModel user = UserModel.instance;
        // Settings are left untouched; only the profile goes back to defaults.
        user.coins.Reset();
        user.gems.Reset();
        user.activeBallSurfaceItemID = user.activeCourtFloorItemID = user.activeShoeItemID = user.activeCapeItemID = 0;
        user.unlockedBallSurfaces.ConvertFromString("");
        user.unlockedCourtFloors.ConvertFromString("");
        user.unlockedShoes.ConvertFromString("");
        user.unlockedCapes.ConvertFromString("");
        user.unlockedMoves.ConvertFromString("");
        user.unlockedCodes.ConvertFromString("");
        user.unlockedGoals.ConvertFromString("");
        user.unlockedTrophies.ConvertFromString("");
        user.unlockedTours.ConvertFromString("");
        // Saving straight away makes the reset persist and writes coinsMask, so IsFirstPlay stays
        // false.
        SaveUserModel();
    }

    public static void DeleteEverything()
    {
        // Settings keys are removed too, so a later LoadUserSettings keeps the settings' in-memory
        // values.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }

    public static void SaveUserSettings()
    {
        PlayerPrefs.SetFloat("graphicsLevel", BSGraphicsSettings.level);
        PlayerPrefs.SetInt("difficultyLevel", BSGameplaySettings.difficulty_level);
        PlayerPrefs.SetInt("campaignDifficultyLevel", BSGameplaySettings.campaign_difficulty_level);
        PlayerPrefs.SetInt("gameTimeIndex", BSGameplaySettings.game_time_index);
        PlayerPrefs.SetInt("gameQuarterIndex", BSGameplaySettings.Game_Quarter_Index);
        PlayerPrefs.SetInt("analogType", BSGameplaySettings.analog_type);
        PlayerPrefs.SetInt("electrifyOnOffIndex", BSGameplaySettings.electrifyOnOff_index);
        // Booleans are stored as 1 or 0.
        PlayerPrefs.SetInt("replayEnabled", EveryplayRecorder.isReplayEnabled ? 1 : 0);
        PlayerPrefs.SetInt("replayFullCoverage", EveryplayRecorder.isFullCoverage ? 1 : 0);
        PlayerPrefs.SetInt("replayFaceCam", EveryplayRecorder.isFaceCamEnabled ? 1 : 0);
        PlayerPrefs.Save();
    }

    // Reads the saved settings; an unsaved one keeps its current value.
    public static void LoadUserSettings()
    {
        BSGraphicsSettings.level = PlayerPrefs.GetFloat("graphicsLevel", BSGraphicsSettings.level);
        BSGameplaySettings.difficulty_level = PlayerPrefs.GetInt("difficultyLevel", BSGameplaySettings.difficulty_level);
        BSGameplaySettings.campaign_difficulty_level = PlayerPrefs.GetInt("campaignDifficultyLevel", BSGameplaySettings.campaign_difficulty_level);
        BSGameplaySettings.game_time_index = PlayerPrefs.GetInt("gameTimeIndex", BSGameplaySettings.game_time_index);
        BSGameplaySettings.Game_Quarter_Index = PlayerPrefs.GetInt("gameQuarterIndex", BSGameplaySettings.Game_Quarter_Index);
        BSGameplaySettings.analog_type = PlayerPrefs.GetInt("analogType", BSGameplaySettings.analog_type);
        BSGameplaySettings.electrifyOnOff_index = PlayerPrefs.GetInt("electrifyOnOffIndex", BSGameplaySettings.electrifyOnOff_index);
        // Any stored int other than 1 reads as false.
        EveryplayRecorder.isReplayEnabled = PlayerPrefs.GetInt("replayEnabled", EveryplayRecorder.isReplayEnabled ? 1 : 0) == 1;
        EveryplayRecorder.isFullCoverage = PlayerPrefs.GetInt("replayFullCoverage", EveryplayRecorder.isFullCoverage ? 1 : 0) == 1;
        EveryplayRecorder.isFaceCamEnabled = PlayerPrefs.GetInt("replayFaceCam", EveryplayRecorder.isFaceCamEnabled ? 1 : 0) == 1;
    }

    static void LoadCurrency(string key, Currency currency)
    {
        // Both keys are read only when the mask key exists; otherwise the currency is left as it
        // is.
        if (PlayerPrefs.HasKey(key + "Mask"))
            currency.LoadRaw(PlayerPrefs.GetInt(key + "Base", 0), PlayerPrefs.GetInt(key + "Mask", 0));
    }

    // Stores the amount as Currency keeps it: masked with mask + 1975, and the mask beside it.
    static void SaveCurrency(string key, Currency currency)
    {
        int mask = currency.GetMask();
        // The + binds tighter than ^, so the stored base is amount XOR (mask + 1975).
        PlayerPrefs.SetInt(key + "Base", mask != 0 ? currency.GetAmount() ^ mask + 1975 : currency.GetAmount());
        PlayerPrefs.SetInt(key + "Mask", mask);
    }
}
