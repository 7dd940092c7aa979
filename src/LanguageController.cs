/*
 * Stores the chosen language in PlayerPrefs as an int. A stored 0, or no stored value, reads as
 * TAGLISH, and any other number reads as ENGLISH; setting the language saves at once.
 */
using UnityEngine;

public class LanguageController {
    public static LanguageType CurrentLanguage
    {
        get
        {
            if (PlayerPrefs.GetInt("CurrentLanguage", 0) == 0)
            {
                return LanguageType.TAGLISH;
            }
            else
            {
                return LanguageType.ENGLISH;
            }
        }
        set
        {
            PlayerPrefs.SetInt("CurrentLanguage", value == LanguageType.TAGLISH ? 0 : 1);
            PlayerPrefs.Save ();
        }
    }
}
