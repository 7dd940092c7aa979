using UnityEngine;

// Match settings (saved by QUAVITIAPref.SaveUserSettings) and the court's fixed measures. The baskets
// stand near x = +-13; spots are given for one side and mirrored by the callers with the basket side (+-1).
public static class BSGameplaySettings
{
    public static int difficulty_level = 1;
    public static int campaign_difficulty_level = 1;
    public static int game_time_index = 0;
    public static int Game_Quarter_Index = 4;
    public static int analog_type = 0;
    public static int electrifyOnOff_index = 0;

    public const float COURT_BOUNDS_X = 14f;
    public const float COURT_BOUNDS_Z = 7.5f;

    public static readonly Vector3 INBOUND_OFF_POSITION_1 = new Vector3(9f, 0f, 0f);
    public static readonly Vector3 INBOUND_OFF_POSITION_2 = new Vector3(14.5f, 0f, 0f);
    public static readonly Vector3 INBOUND_DEF_POSITION_1 = new Vector3(8f, 0f, 2f);
    public static readonly Vector3 INBOUND_DEF_POSITION_2 = new Vector3(12.5f, 0f, 0f);
    public static readonly Vector3 JUMPBALL_POSITION_1 = new Vector3(4f, 0f, -3f);
    public static readonly Vector3 JUMPBALL_POSITION_2 = new Vector3(1f, 0f, 0f);

    public static float block_height = 1.2f;
    public static float block_range = 1.5f;
    public static float normal_dunk_height = 1.5f;
    public static float shoot_difficulty = 1f;

    // The difficulty of the match being played: the campaign's in campaign mode, else the quick game's.
    public static int GetDifficulty
    {
        get { return ScreenManagerSingleton.Instance.isOnCampaignMode ? campaign_difficulty_level : difficulty_level; }
    }
}
