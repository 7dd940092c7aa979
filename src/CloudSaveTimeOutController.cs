/*
 * Shows a network-timeout modal if a cloud save or load is still running thirty seconds after it
 * started. StartTimeOut goes through the singleton set in Awake, so a controller must have awoken
 * before it is called. The optional callback is stored on that instance and is handed to the modal
 * only when a save times out.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
public class CloudSaveTimeOutController : MonoBehaviour
{
    private Action callback;
    public CloudSaveTimeOutController()
    {

    }

    /// <summary>
    /// Each Awake overwrites this, so the most recently awoken controller handles every timeout.
    /// </summary>
    static CloudSaveTimeOutController instance = null;
    public static CloudSaveTimeOutController Instance { get => instance; }
    void Awake()
    {
        instance = this;
    }

    public static void StartTimeOut(CloudSaveProcess cloudSaveProcess, Action callback = null)
    {
        // The callback is one shared field, so a second StartTimeOut before the first timer ends
        // replaces it for both pending timeouts.
        Instance.callback = callback;
        Instance.ProcessTimeOut(cloudSaveProcess);
    }
    void ProcessTimeOut(CloudSaveProcess cloudSaveProcess)
    {
        StartCoroutine(TimeOut(cloudSaveProcess));
    }
    System.Collections.IEnumerator TimeOut(CloudSaveProcess cloudSaveProcess)
    {
        // WaitForSeconds uses scaled time, so a Time.timeScale of zero stalls the timeout.
        yield return new WaitForSeconds(30.0f);
        // The operation counts as timed out only if the loading indicator is still up; otherwise
        // nothing is shown.
        if (LoadingIndicator.isLoading)
            if (cloudSaveProcess == CloudSaveProcess.SAVING)
            {
                if (callback == null)
                {
                    ModalPanel.Show("Unable to save on cloud. Saving Data Locally...", null, null, null, null, "OK", null, null, "NETWORK TIMEOUT!");
                }
                else
                {
                    // With a callback, the modal gets HandleCallback as a handler and YES/NO
                    // labels instead of a single OK.
                    ModalPanel.Show("Unable to save on cloud. Saving Data Locally...", null, new UnityAction(HandleCallback), null, null, "YES", "NO", null, string.Empty);
                }
            }

            else
                ModalPanel.Show("Unable to load on cloud. Loading Data Locally...", null, null, null, null, "OK", null, null, "NETWORK TIMEOUT!");
    }
    public void HandleCallback()
    {
        if (callback != null)
            callback();
    }
}
