using UnityEngine;

/// <summary>
/// The match settings shown beside the versus screen. Their OnIndexChanged events go to
/// SettingsPanel's Set methods, which read these selectors while the full panel is closed.
/// </summary>
public class QuickSettings : MonoBehaviour
{
    public static QuickSettings Instance;

    public OptionListButton quickQuarterLengthOption;
    public OptionListButton quickQuarterCount;
    public OptionListButton quickDifficultyOption;
    public OptionListButton quickElectrifyOnOff;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    /// <summary>
    /// Shows the stored settings, with the same mappings as SettingsPanel.Display.
    /// </summary>
    void OnEnable()
    {
        quickDifficultyOption.Load(new string[] { "rookie", "veteran", "legend", "hardcore" });
        quickQuarterLengthOption.index = BSGameplaySettings.game_time_index;
        quickQuarterCount.index = (BSGameplaySettings.Game_Quarter_Index == 2) ? 0 : 1;
        quickDifficultyOption.index = BSGameplaySettings.difficulty_level - 1;
        quickElectrifyOnOff.index = BSGameplaySettings.electrifyOnOff_index;
    }
}
