/*
 * Keeps one BSDebugger instance whose debug settings persist in PlayerPrefs as JSON. The instance
 * getter finds an existing component in the scene or creates a GameObject to hold one. OnDestroy
 * clears the cached reference so the next access searches again.
 */
using UnityEngine;

public class BSDebugger : MonoBehaviour
{
    static BSDebugger _instance;
    public static BSDebugger instance
    {
        get
        {
            // Unity's null check also catches a destroyed instance, so a stale reference is
            // replaced.
            if (_instance == null)
            {
                _instance = FindObjectOfType<BSDebugger>();
                if (_instance == null)
                {
                    GameObject go = new GameObject();
                    go.name = "Debugger";
                    _instance = go.AddComponent<BSDebugger>();
                }
            }

            return _instance;
        }
    }

    private DebugSettings debugSetup = new DebugSettings();

    /// <summary>
    /// Static access goes through instance, so reading settings may create the Debugger object.
    /// </summary>
    public static DebugSettings debugSetings {
        get {
            return instance.debugSetup;
        }
    }


    public static void Log(object message)
    {
    }

    public void LoadSettings()
    {
        // Undoes the quote escaping applied in SaveSettings before parsing; a null result leaves
        // the current settings in place.
        string value = PlayerPrefs.GetString("DebuggerSettings").Replace("\\\"", "\"");
        var loadedSettings = Newtonsoft.Json.JsonConvert.DeserializeObject<DebugSettings>(value);
        if (loadedSettings != null)
        {
            debugSetup = loadedSettings;
        }

    }
    public void SaveSettings()
    {
        string value = Newtonsoft.Json.JsonConvert.SerializeObject(debugSetup);
        // Each double quote is stored with a backslash before it; LoadSettings reverses this.
        PlayerPrefs.SetString("DebuggerSettings", value.Replace("\"", "\\\""));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Changes only memory; SaveSettings must run for the defaults to persist.
    /// </summary>
    public void Reset () {
        debugSetup = new DebugSettings();
    }

    private void OnDestroy()
    {
        _instance = null;
    }
}

public class DebugSettings
{
    public bool isBeckMode;
    public bool offTimer;
    public bool offElectrify;
    public bool offEnemyDefense;
    public int dunkModifier;
    public int crossoverModifier;
    public int dribbleModifier;
    public int shotModifier;
    public int layupModifier;
    public int tauntModifier;
}
