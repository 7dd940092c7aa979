/*
 * A MonoBehaviour with Start and Update callbacks and no fields.
 */
using UnityEngine;

public class TapToStart : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
