/*
 * Activates exactly one of two audio objects to match the stored language, both on Awake and
 * whenever OnLanguageIndexChanged is called, because Awake alone would not pick up a later
 * language change.
 */
using UnityEngine;

public class MasterAudioController : MonoBehaviour {

    public GameObject masterAudioTaglish;
    public GameObject masterAudioEnglish;

	// Use this for initialization
	void Awake () {
        UpdateLanguage();
	}

    private void UpdateLanguage()
    {
        if (LanguageController.CurrentLanguage == LanguageType.TAGLISH)
        {
            masterAudioTaglish.gameObject.SetActive(true);
            masterAudioEnglish.gameObject.SetActive(false);
        }
        else
        {
            masterAudioTaglish.gameObject.SetActive(false);
            masterAudioEnglish.gameObject.SetActive(true);
        }
    }

    public void OnLanguageIndexChanged()
    {
        UpdateLanguage();
    }
}
