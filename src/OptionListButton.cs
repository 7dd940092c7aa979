/*
 * Steps left and right through a list of strings and shows the chosen one in a label. Setting
 * index and clicking the arrows both go through UpdateOption, which clamps the index, updates the
 * arrow buttons and raises OnIndexChanged.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public class OptionListButton : MonoBehaviour
{
    public Text text;
    public Button leftButton;
    public Button rightButton;
    public List<string> optionList;
    public UnityEvent OnIndexChanged;
    private int _index;

    public int index
    {
        get
        {
            return _index;
        }
        set
        {
            // Setting the index from code also raises OnIndexChanged, so listeners run even when
            // nothing was clicked.
            _index = value;
            UpdateOption();
        }
    }

    private void Start()
    {
    }

    public void Load(string[] options)
    {
        // Replaces the entries but neither clamps the index nor refreshes the label; callers set
        // index afterwards to do that.
        optionList.Clear();

        for (int i = 0, l = options.Length; i < l; i ++)
        {
            optionList.Add(options[i]);
        }
    }

    public void OnLeftClick()
    {
        _index--;
        UpdateOption();
        // Settings are saved at once only while the full settings panel is closed; while it is
        // open, saving waits for SettingsPanel.Continue.
        if (!SettingsPanel.Instance().settingsPanelObject.activeInHierarchy)
        {
            QUAVITIAPref.SaveUserSettings();
        }
    }

    public void OnRightClick()
    {
        _index++;
        UpdateOption();
        if (!SettingsPanel.Instance().settingsPanelObject.activeInHierarchy)
        {
            QUAVITIAPref.SaveUserSettings();
        }
    }

    public void UpdateOption()
    {
        if (_index <= 0)
        {
            _index = 0;
            leftButton.interactable = false;
        }
        else
        {
            leftButton.interactable = true;
        }

        // With four options, index 5 is clamped to 3 and the right button is disabled; index 0
        // disables the left button.
        if (_index >= optionList.Count - 1)
        {
            _index = optionList.Count - 1;
            rightButton.interactable = false;
        }
        else
        {
            rightButton.interactable = true;
        }

        text.text = optionList[_index];

        if (OnIndexChanged != null)
        {
            OnIndexChanged.Invoke();
        }
    }
}
