/*
 * Button handlers for choosing a conference. Each one creates the chosen conference on the
 * campaign manager, then shows the elimination screen and hides this object's parent panel.
 */
using UnityEngine;

public class ConferenceSelection : MonoBehaviour {

	public GameObject eliminationScreen;
	
	public void OnQUAVITIAConference(){
		CampaignManager.instance.CreateConference (Conference.AllFilipinoCup); 
        MoveToNext();
	}

	public void OnCommissioner(){
		CampaignManager.instance.CreateConference (Conference.Commisioner);
        MoveToNext();
    }

    public void OnGovernors(){
		CampaignManager.instance.CreateConference (Conference.Governors);
        MoveToNext();
    }

	private void MoveToNext(){
		eliminationScreen.SetActive (true);
		this.transform.parent.gameObject.SetActive (false);
	}
}
