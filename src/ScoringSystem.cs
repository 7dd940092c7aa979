using UnityEngine;

public class ScoringSystem : MonoBehaviour {

	[SerializeField]
	public int streak;

	[SerializeField]
	public int powerMeter;
	/// <summary>
	/// Callback taking an int for each basket scored.
	/// </summary>
	public System.Action<int> onBasketScored;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
