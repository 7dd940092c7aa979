/*
 * Sets up AppLovin interstitial ads and silences MasterAudio playlists while one is on screen.
 * Start keeps a single persistent instance, initializes the SDK, routes its events to this object
 * by name and preloads an interstitial. The event handler mutes music when an ad is displayed, and
 * on close it preloads the next ad and unmutes.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class AppLovinManager : MonoBehaviour 
{
	private static AppLovinManager _instance;

	private string SDKKey = "YOUR_APPLOVIN_SDK_KEY";


	public static AppLovinManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = GameObject.FindObjectOfType<AppLovinManager>();
			}
			if(_instance == null)
			{
				GameObject go = new GameObject("AppLovinManager");
				_instance = go.AddComponent<AppLovinManager>();
			}
			return _instance;
		}	
	}
	
	private void Start()
	{
		// Any extra copy destroys itself before touching the SDK.
		if(FindObjectsOfType<AppLovinManager>().Length > 1)
		{
			Destroy(gameObject);
			return;
		}

		DontDestroyOnLoad (gameObject);

		AppLovin.SetSdkKey (SDKKey);
		AppLovin.InitializeSdk ();
		AppLovin.SetUnityAdListener (gameObject.name);
		AppLovin.PreloadInterstitial ();
		

	}

	public void ShowInterstitial()
	{
		// An ad is shown only when there is a network connection and one is preloaded; otherwise
		// nothing happens.
		if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) {
			if (AppLovin.HasPreloadedInterstitial ()) 
			{
				AppLovin.ShowInterstitial ();
			}
		}

	}

	private void onAppLovinEventReceived(string ev)
	{
		if (ev.Contains ("DISPLAYEDINTER")) 
		{
			// An ad was shown.  Mute the music.
			MasterAudio.MuteAllPlaylists ();
		} 
		else if (ev.Contains ("HIDDENINTER")) 
		{
			// An ad was closed.  Preload the next one and restore the music.

			AppLovin.PreloadInterstitial();

			MasterAudio.UnmuteAllPlaylists ();

		} 
	}

}
