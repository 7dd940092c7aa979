using UnityEngine;


/// <summary>
/// Debug screen built with OnGUI for starting IronSource and showing its ads by hand.
/// </summary>
public class AdsTester : MonoBehaviour
{
#region bool
		private bool isAppNextRequested = false;
		private bool rewardedVideoAvailability = false;
		private bool isInterstitialReady = false;
		private bool isIronSourceInit = false;
#endregion

#region string
		public string logs = string.Empty;
#endregion

		/************* IRONSOURCE INTEGRATION HELPER METHODS *************/

		void IronSourceInit() {
				//Add Rewarded Video Events
				IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
				IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
				IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
				IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
				IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
				IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
				IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;

				//Add Interstitial Events
				IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
				IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
				IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
				IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
				IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
				IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
				IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;

				// Set before init so the INIT button goes away straight after the press and
				// registration cannot be repeated, even if init itself fails.
				isIronSourceInit = true;
				// The string passed is a placeholder key and must be replaced for real use.
				IronSource.Agent.init ("IRONSOURCE_APP_KEY");
				// The first interstitial load; a failed or closed one asks for the next.
				IronSource.Agent.loadInterstitial ();
		}

		// Drops what INIT subscribed, so the SDK's static events do not call a destroyed tester.
		void OnDestroy() {
				IronSourceEvents.onRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
				IronSourceEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
				IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= RewardedVideoAvailabilityChangedEvent;
				IronSourceEvents.onRewardedVideoAdStartedEvent -= RewardedVideoAdStartedEvent;
				IronSourceEvents.onRewardedVideoAdEndedEvent -= RewardedVideoAdEndedEvent;
				IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
				IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;

				IronSourceEvents.onInterstitialAdReadyEvent -= InterstitialAdReadyEvent;
				IronSourceEvents.onInterstitialAdLoadFailedEvent -= InterstitialAdLoadFailedEvent;
				IronSourceEvents.onInterstitialAdShowSucceededEvent -= InterstitialAdShowSucceededEvent;
				IronSourceEvents.onInterstitialAdShowFailedEvent -= InterstitialAdShowFailedEvent;
				IronSourceEvents.onInterstitialAdClickedEvent -= InterstitialAdClickedEvent;
				IronSourceEvents.onInterstitialAdOpenedEvent -= InterstitialAdOpenedEvent;
				IronSourceEvents.onInterstitialAdClosedEvent -= InterstitialAdClosedEvent;
		}

		private void Log(string msg) {
				// Newest message goes first, and the log grows with no limit.
				logs = msg + "\n" + logs;
		}

		/************* IRONSOURCE CALLBACK METHODS *************/

		//Invoked when the RewardedVideo ad view is opened.
		void RewardedVideoAdOpenedEvent()
		{
		}

		//Invoked when the RewardedVideo ad view is about to be closed.
		void RewardedVideoAdClosedEvent()
		{
		}

		//Invoked when there is a change in the ad availability status.
		//@param - available - value will change to true when rewarded videos are available. 
		//Value will change to false when no videos are available.
		void RewardedVideoAvailabilityChangedEvent(bool available)
		{
				// Availability can flip many times; each change is logged.
				Log ("IRON REW AVAIL " + available);
				rewardedVideoAvailability = available;
		}

		void RewardedVideoAdStartedEvent()
		{
		}

		void RewardedVideoAdEndedEvent()
		{
		}

		void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
		{
		}

		//Invoked when the video ad fails to show.
		void RewardedVideoAdShowFailedEvent(IronSourceError error)
		{
		}

		void InterstitialAdLoadFailedEvent(IronSourceError error)
		{
				Log ("IRON INTER FAIL" + error.getDescription ());
				IronSource.Agent.loadInterstitial ();
		}

		void InterstitialAdShowSucceededEvent()
		{
		}

		void InterstitialAdShowFailedEvent(IronSourceError error)
		{
		}

		void InterstitialAdClickedEvent()
		{
		}

		void InterstitialAdClosedEvent()
		{
				isInterstitialReady = false;
				IronSource.Agent.loadInterstitial ();
		}

		void InterstitialAdReadyEvent()
		{
				// Set by each load; cleared when the shown interstitial closes.
				isInterstitialReady = true;
		}

		void InterstitialAdOpenedEvent()
		{
		}


		private void OnApplicationPause(bool isPaused)
		{
		}


		/************* Custom UI *************/

		void OnGUI()
		{
				// The OnGUI evaluation order skips drawing the INIT button once initialization has
				// happened.
				if (!isIronSourceInit && GUILayout.Button ("INIT IRONSOURCE\n")) {
						IronSourceInit ();
				}

				if (GUILayout.Button ("VALIDATE IRONSOURCE\n"))
						IronSource.Agent.validateIntegration ();

				GUILayout.Label ("rewardedVideoAvailability " + rewardedVideoAvailability);
				if (GUILayout.Button ("SHOW IRONSOURCE REWARDED\n"))
						IronSource.Agent.showRewardedVideo ();

				// This label shows isInterstitialReady despite its text.
				GUILayout.Label ("rewardedVideoAvailability" + isInterstitialReady);
				if (GUILayout.Button ("SHOW IRONSOURCE INTERSTITIAL\n"))
						IronSource.Agent.showInterstitial ();
				
				GUILayout.Label (logs);
		}

}
