/*
 * Keeps a campaign-mode flag in PlayerPrefs behind a singleton component that is found in the
 * scene or created on first access; reads default to false, and each write saves prefs at once.
 */
using UnityEngine;

public class CheckIfCampaign : MonoBehaviour {
	static CheckIfCampaign instance = null;
	public static CheckIfCampaign Instance { 
		get {
			if(instance == null) instance = FindObjectOfType<CheckIfCampaign>();
			if(instance == null) instance = new GameObject("CheckIfCampaign").AddComponent<CheckIfCampaign>();
			
			return instance; 
		}
	}
	
	public bool IsCampaign {
		get{
			return PlayerPrefs.GetInt ("IsCampaign", 0) == 1 ? true: false;
		}
		set{
			PlayerPrefs.SetInt ("IsCampaign", value == true? 1 : 0);
			PlayerPrefs.Save ();
		}
	}
}
