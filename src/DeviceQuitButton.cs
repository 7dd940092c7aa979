/*
 * Asks for confirmation before quitting when Escape is pressed, no modal panel is open and CanQuit
 * allows it.
 */
using UnityEngine;
using UnityEngine.Events;

public class DeviceQuitButton : MonoBehaviour
{
    public GameObject[] inactiveAllInGameObjects;
    public GameObject[] activeAtleastOneInGameObjects;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !ModalPanel.IsActive() && !CMPModalPanel.IsActive() && CanQuit())
        {
            ModalPanel.Show("Do you want to exit?", null, Quit, null, null, "yes", "no");
        }
    }

    /// <summary>
    /// Quitting is blocked if any object in the first array is active in the hierarchy. Otherwise
    /// at least one object in the second array must be active. Null entries are ignored, and an
    /// empty second array blocks quitting.
    /// </summary>
    bool CanQuit()
    {
        for (int i = 0, iMax = inactiveAllInGameObjects.Length; i < iMax; i++)
        {
            if (inactiveAllInGameObjects[i] != null && inactiveAllInGameObjects[i].activeInHierarchy)
            {
                return false;
            }
        }
        for (int i = 0, iMax = activeAtleastOneInGameObjects.Length; i < iMax; i++)
        {
            if (activeAtleastOneInGameObjects[i] != null && activeAtleastOneInGameObjects[i].activeInHierarchy)
            {
                return true;
            }
        }
        return false;
    }

    public void Quit()
    {
        Application.Quit();
    }
}
