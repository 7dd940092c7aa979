using System;
using UnityEngine;
using Parse;

public class ParseTest : MonoBehaviour {

    static EventHandler<ParsePushNotificationEventArgs> pushHandler;

    // Use this for initialization
    void Awake () {
        // Every push received on the Unity side is handed, with its raw payload, to the Java
        // helper along with the current Android activity. The handler is kept in pushHandler, and the one
        // an earlier menu load added is removed, so each push is handed on once.
        ParsePush.ParsePushNotificationReceived -= pushHandler;
        ParsePush.ParsePushNotificationReceived += pushHandler = (sender, args) =>
        {
            // The Java wrappers are disposed after each push so their native references are freed.
            using (AndroidJavaClass parseHelper = new AndroidJavaClass ("com.parse.ParseUnityHelper"))
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            parseHelper.CallStatic("handleParsePushNotificationReceived", currentActivity, args.StringPayload);
        };
    }

    // Update is called once per frame
    void Update () {
	
	}
}
