/*
 * Setting testEvent fires the audio custom event "TestEvent" at this position once, then clears
 * the flag. Clicked logs a message.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class TestCustomEvent : MonoBehaviour {

	public bool testEvent = false;

	void Start () {
	
	}
	
	void Update () {
		if (testEvent) {
			testEvent = false;
			MasterAudio.FireCustomEvent("TestEvent", transform.position);
		}
	}

	public void Clicked() {
		BSDebugger.Log("PlayerClicked");
	}
}
