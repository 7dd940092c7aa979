using UnityEngine;

public class AdPoster : MonoBehaviour {
	/// <summary>
	/// Ad kind and number for this poster; unused by its own methods.
	/// </summary>
	public AdType type;
	public int ID;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
