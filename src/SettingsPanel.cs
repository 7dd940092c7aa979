/*
 * Shows the settings screen and copies control values to and from the stored settings. Display
 * loads each control from its store. The Set methods write values back, and the match-rule setters
 * read either this panel's control or the matching QuickSettings control, depending on whether
 * this panel is open. Continue saves, closes the panel and invokes continueEvent, and Hide goes
 * through it too. The avatar camera is off while the panel is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DarkTonic.MasterAudio;

public class SettingsPanel : MonoBehaviour
{
    public GameObject settingsPanelObject;
    public QuickSettings quickSettings;
    public GameObject backgroundPanelObject;
    public GameObject pregamePanel;
    public GameObject ingamePanel;
    public bool isPregamePanel;
    public bool isIngamePanel;
    public bool hasTimerSettings = true;
    public bool hasDifficultySettings = true;
    public bool hasQuarterCount = false;
    public Slider graphicSlider;
    public Slider languageSlider;
    public OptionListButton graphicOption;
    public OptionListButton languageOption;
    public OptionListButton inGameLanguageOption;

    public Slider musicSlider;
    public Slider soundSlider;
    public OptionListButton analogTypeOption;
    public OptionListButton quarterLengthOption;
    public OptionListButton quarterCount;
    public OptionListButton difficultyOption;
    public OptionListButton electricOnOff;

    public OptionListButton replayEnableOption;
    public OptionListButton replayTypeOption;
    public OptionListButton replayFacecamOption;

    public UnityEvent continueEvent;
    public UnityEvent exitEvent;

    public GameObject masterAudioTaglish;
    public GameObject masterAudioEnglish;

    private static SettingsPanel _instance;

    public static SettingsPanel Instance()
    {
        if (!_instance)
        {
            _instance = FindObjectOfType(typeof(SettingsPanel)) as SettingsPanel;
            if (!_instance)
            {
                BSDebugger.Log("There needs to be one active SettingsPanel script on a GameObject in your scene.");
            }
        }

        return _instance;
    }

    public static bool Show(bool isIngame = false)
    {
        if (Instance() != null)
        {
            Instance().Display(isIngame);
            return true;
        }
        return false;
    }

    public static void Hide()
    {
        if (Instance() != null)
        {
            // Hiding goes through Continue, so it also saves settings and runs continueEvent.
            Instance().Continue();
        }
    }

    void OnDestroy()
    {
        _instance = null;
    }

    void Awake()
    {
        // The panel starts hidden with the avatar camera on.
        ClosePanel();
    }

    void ClosePanel()
    {
        settingsPanelObject.SetActive(false);
        AvatarLineup.WillEnableCamera(true);
    }

    public void Display(bool isIngame = false)
    {
        RectTransform rectTransform = backgroundPanelObject.GetComponent<RectTransform>();
        // The inspector flags choose which sub-panel shows; the isIngame argument is not used for
        // this.
        pregamePanel.SetActive(isPregamePanel);
        ingamePanel.SetActive(isIngamePanel);
        // Shown before the controls are filled, so their change handlers read this panel and not QuickSettings.
        settingsPanelObject.SetActive(true);

        // Level is a 0 to 1 fraction: at 0.5 with three options, (int)(0.5 * 2) gives index 1.
        graphicOption.index = (int)(BSGraphicsSettings.level * (graphicOption.optionList.Count - 1));
        // Both language selectors get the same index: 0 for Taglish, 1 for any other language.
        languageOption.index = inGameLanguageOption.index = (LanguageController.CurrentLanguage == LanguageType.TAGLISH) ? 0 : 1;

        // An unset volume counts as full, so the slider sits at maxValue.
        musicSlider.value = (PersistentAudioSettings.MusicVolume ?? 1f) * musicSlider.maxValue;
        soundSlider.value = (PersistentAudioSettings.MixerVolume ?? 1f) * soundSlider.maxValue;
        analogTypeOption.index = BSGameplaySettings.analog_type;

        difficultyOption.gameObject.SetActive(hasDifficultySettings);
        quarterLengthOption.gameObject.SetActive(hasTimerSettings);
        quarterCount.gameObject.SetActive(hasQuarterCount);
        // The first child of the difficulty option's parent is shown or hidden with it, following
        // hasDifficultySettings.
        difficultyOption.transform.parent.GetChild(0).gameObject.SetActive(hasDifficultySettings);

        // Loaded before the index is set, so the clamp sees four entries; stored difficulty runs 1
        // to 4 and the index 0 to 3.
        difficultyOption.Load(new string[] { "rookie", "veteran", "legend", "hardcore" });
        difficultyOption.index = BSGameplaySettings.difficulty_level - 1;
        quarterLengthOption.index = BSGameplaySettings.game_time_index;
        // Two quarters maps to index 0 and any other count to 1; SetQuarterCount writes back 2 or
        // 4.
        quarterCount.index = (BSGameplaySettings.Game_Quarter_Index == 2) ? 0 : 1;
        electricOnOff.index = BSGameplaySettings.electrifyOnOff_index;

        //@Everyplay
        replayEnableOption.transform.parent.gameObject.SetActive(false);
        // All three replay rows start hidden; SetReplayEnable shows the type and face-camera rows
        // when replay is turned on.
        replayTypeOption.transform.parent.gameObject.SetActive(false);
        replayFacecamOption.transform.parent.gameObject.SetActive(false);

        // The camera is off while the panel is shown; ClosePanel turns it back on.
        AvatarLineup.WillEnableCamera(false);

    }

    public void SetGraphicIndex()
    {
        // The inverse of the mapping in Display: with three options, index 1 gives 1 / 2 = 0.5.
        BSGraphicsSettings.AdjustLevel(graphicOption.index / (float)(graphicOption.optionList.Count - 1));
    }

    public void SetGraphicValue()
    {
        BSGraphicsSettings.AdjustLevel(graphicSlider.value/graphicSlider.maxValue);
    }

    public void SetLanguageIndex()
    {
        // The shown selector decides; index 0 is Taglish.
        LanguageController.CurrentLanguage = ((inGameLanguageOption.gameObject.activeInHierarchy ? inGameLanguageOption : languageOption).index == 0) ? LanguageType.TAGLISH : LanguageType.ENGLISH;
    }

    public void SetMusicVolume()
    {
        // Stored as a fraction of the slider's range; for example, 5 on a slider with max 10 saves
        // 0.5.
        PersistentAudioSettings.MusicVolume = musicSlider.value / musicSlider.maxValue;
    }

    public void SetSoundVolume()
    {
        PersistentAudioSettings.MixerVolume = soundSlider.value / soundSlider.maxValue;
    }

    public void SetAnalogType()
    {
        BSGameplaySettings.analog_type = analogTypeOption.index;
    }

    public void SetQuarterLength()
    {
        // The in-game panel never changes these match settings. Otherwise the value comes from
        // this panel's control while it is open and from the matching QuickSettings control while
        // it is closed.
        if (isIngamePanel) return;

        if (settingsPanelObject.activeInHierarchy)
        {
            BSGameplaySettings.game_time_index = quarterLengthOption.index;
        }
        else
        {
            BSGameplaySettings.game_time_index = quickSettings.quickQuarterLengthOption.index;
        }
    }

    public void SetQuarterCount()
    {
        if (isIngamePanel)
            return;
        if (settingsPanelObject.activeInHierarchy)
        {
            BSGameplaySettings.Game_Quarter_Index = (quarterCount.index == 0) ? 2 : 4;
        }
        else
        {
            BSGameplaySettings.Game_Quarter_Index = (quickSettings.quickQuarterCount.index == 0) ? 2 : 4;
        }
    }

    public void SetDifficulty()
    {
        if (isIngamePanel) return;

        if (settingsPanelObject.activeInHierarchy)
        {
            // Index 0 to 3 is stored as difficulty level 1 to 4.
            BSGameplaySettings.difficulty_level = difficultyOption.index + 1;
        }else{
            BSGameplaySettings.difficulty_level = quickSettings.quickDifficultyOption.index + 1;
        }
    }

    public void SetElectricOnOff()
    {
        if (isIngamePanel) return;

        if (settingsPanelObject.activeInHierarchy)
        {
            BSGameplaySettings.electrifyOnOff_index = electricOnOff.index;
        }
        else
        {
            BSGameplaySettings.electrifyOnOff_index = quickSettings.quickElectrifyOnOff.index;
        }
    }

    //@Everyplay
    public void SetReplayEnable()
    {
        // Index 1 means on; the type and face-camera rows are shown only then.
        EveryplayRecorder.isReplayEnabled = (replayEnableOption.index == 1) ? true : false;
        replayTypeOption.transform.parent.gameObject.SetActive(EveryplayRecorder.isReplayEnabled);
        replayFacecamOption.transform.parent.gameObject.SetActive(EveryplayRecorder.isReplayEnabled);
    }

    public void SetReplayType()
    {
        EveryplayRecorder.isFullCoverage = (replayTypeOption.index == 1) ? true : false;
    }

    public void SetReplayFacecam()
    {
        EveryplayRecorder.isFaceCamEnabled = (replayFacecamOption.index == 1) ? true : false;
    }
    
    public void ConfirmExit()
    {
        // Only the yes button runs Exit, after the modal closes; "no" just closes the modal.
        ModalPanel.Show("Do you want to exit?", null, Exit, null, null, "yes", "no");
    }

    public void Exit()
    {
        // Campaign mode is cleared before exitEvent runs, so its listeners see it off.
        if (ScreenManagerSingleton.Instance.isOnCampaignMode)
        {
            ScreenManagerSingleton.Instance.isOnCampaignMode = false;
        }

        if (exitEvent != null)
        {
            exitEvent.Invoke();
        }
    }

    public void Continue()
    {
        // Settings are saved before the panel closes and before continueEvent runs.
        QUAVITIAPref.SaveUserSettings();
        // Reactivates the QuickSettings object if it was hidden.
        if (QuickSettings.Instance != null &&  !QuickSettings.Instance.gameObject.activeInHierarchy)
        {
            QuickSettings.Instance.gameObject.SetActive(true);

        }
        
        bool hasPremium = false;

        if (PlayerPrefs.HasKey("removeAds") && PlayerPrefs.GetInt("removeAds", 0) == 1)
            hasPremium = true;
        
        ClosePanel();
        
        if (continueEvent != null)
        {
            continueEvent.Invoke();
        }
    }


}
