/*
 * Starts the push service at scene start with an app id and a handler for opened notifications,
 * and shows notifications that arrive in focus as normal notifications.
 */
using UnityEngine;

public class OneSignalInitializer : MonoBehaviour {

	// Use this for initialization
	void Start () {
        OneSignal
        .StartInit("YOUR_ONESIGNAL_APP_ID", null)
        .HandleNotificationOpened(HandleNotificationOpened)
        .EndInit();

        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
	}

    private static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
    }
}
