// Stands in for the AppLovin plug-in: a preload succeeds at once; showing sends the listener object DISPLAYEDINTER then HIDDENINTER.
using UnityEngine;

public class AppLovin
{
	static string listenerName;
	static bool preloaded;

	public static void SetSdkKey(string sdkKey) { }
	public static void InitializeSdk() { }
	public static void SetUnityAdListener(string gameObjectName) { listenerName = gameObjectName; }
	public static void PreloadInterstitial() { preloaded = true; }
	public static bool HasPreloadedInterstitial() { return preloaded; }

	public static void ShowInterstitial()
	{
		if (!preloaded) return;
		preloaded = false;
		Send("DISPLAYEDINTER");
		Send("HIDDENINTER");
	}

	static void Send(string message)
	{
		GameObject listener = listenerName == null ? null : GameObject.Find(listenerName);
		if (listener != null) listener.SendMessage("onAppLovinEventReceived", message);
	}
}
