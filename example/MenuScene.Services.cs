using UnityEngine;
using UnityEngine.UI;

// The ad, push and cloud objects the menu scene holds. IronSourceManager and AnalyticsManager are not here:
// the game makes them on first use (MainScreen.Awake reaches IronSourceManager.Instance).
public static partial class MenuScene
{
	static void BuildServices(Transform root)
	{
		// They keep themselves across loads with DontDestroyOnLoad, which Unity allows on top-level objects only.
		SceneKit.Add<AdmobManager>("AdmobManager", null);
		SceneKit.Add<AppLovinManager>("AppLovinManager", null);

		SceneKit.Add<OneSignalInitializer>("OneSignal", root);
		SceneKit.Add<ParseTest>("ParsePush", root);
		SceneKit.Add<CloudSaveTimeOutController>("CloudSaveTimeOut", root);
		var loading = SceneKit.Add<LoadingIndicator>("LoadingIndicator", root);
		loading.indicatorImage = SceneKit.Add<Image>("Spinner", loading.transform, false);
		loading.loadingText = SceneKit.Label("LoadingText", loading.transform);
	}
}
