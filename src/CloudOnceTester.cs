using UnityEngine;
using CloudOnce;
using UnityEngine.UI;

public class CloudOnceTester : MonoBehaviour {

    public Text debugText;

	// Use this for initialization
	void Start () {
        
	}

    public void Test()
    {
        // This is subscribed before Initialize so completion cannot be missed. Each further Test
        // call adds another handler.
        Cloud.OnInitializeComplete += CloudOnceStartupComplete;
        Cloud.Initialize(true, true, true);
    }
    
    // Called when Cloud.Initialize completes.
    public void CloudOnceStartupComplete()
    {
        // Subscribe to the OnSignedInChanged event
        Cloud.OnSignedInChanged += HandleOnSignedIn;
        // Sign-in is requested only after initialization completes.
        Cloud.SignIn(true, null);

        // Always unsubscribe from events when they are no longer needed!
        Cloud.OnInitializeComplete -= CloudOnceStartupComplete;
    }

    // Called when the local user has logged in to the provider's service
    private void HandleOnSignedIn(bool isSignedIn)
    {
        // Always unsubscribe from events when they are no longer needed!
        Cloud.OnSignedInChanged -= HandleOnSignedIn;
    }
}
