using UnityEngine;
using CloudOnce;
using UnityEngine.UI;

public class TestScript : MonoBehaviour {
	
	public Text debugText;
	
	void Awake() {
		// Subscribing in Awake catches a sign-in raised during Initialize.
		Cloud.OnSignedInChanged += HandleOnSignedIn;
	}
	
	public void UserClickedOk () {
		// Subscribe to the initialize complete event to make sure we're initialized before calling Sign In
		Cloud.OnInitializeComplete += CloudOnceInitializeComplete;
		
		// Initialize CloudOnce
		Cloud.Initialize(true, false, false);
		
		debugText.text = string.Format ("UserClickedOk()");
	}
	
	public void CloudOnceInitializeComplete()
	{
		// Always unsubscribe from events when they are no longer needed!
		Cloud.OnInitializeComplete -= CloudOnceInitializeComplete;
		
		debugText.text = string.Format ("Cloud.IsSignedIn: {0}", Cloud.IsSignedIn);
		
		if (!Cloud.IsSignedIn)
		{
			debugText.text = string.Format ("Cloud.SignIn();");
			// Sign-in is attempted only if initialization did not already sign the user in.
			Cloud.SignIn();
		}
	}
	
	private void HandleOnSignedIn( bool stat ) {
		debugText.text = string.Format ("HandleOnSignedIn: {0}", stat);
		
		if (stat == true) {
			
			Cloud.OnCloudLoadComplete += HandleOnLoadComplete;
			// The handler is removed only after a successful sign-in, so a failure leaves it
			// waiting for the next change.
			Cloud.OnSignedInChanged -= HandleOnSignedIn;
			
			// Cloud loading starts only once the user is signed in.
			Cloud.Storage.Load();
		}
	}
	
	private void HandleOnLoadComplete( bool obj ) {
		debugText.text = string.Format ("HandleOnLoadComplete: {0}", obj);
		Cloud.OnCloudLoadComplete -= HandleOnLoadComplete;
	}
}
