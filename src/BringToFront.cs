/*
 * Moves its object to the last sibling on every enable, drawing it above its siblings.
 */
using UnityEngine;

public class BringToFront : MonoBehaviour {
	void OnEnable(){
		transform.SetAsLastSibling ();
	}
}
