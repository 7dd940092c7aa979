using UnityEngine;

/// <summary>
/// Toggles its own GameObject, so disabling it also stops Update.
/// </summary>
public class screenShotFlashPanel : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void StartEnable (){
		Debug.Log("Start Enable");
		gameObject.SetActive(true);
	}

	public void StartDisable (){
		Debug.Log("Start Disable");
		gameObject.SetActive(false);
	}
}
