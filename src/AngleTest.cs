/*
 * Logs each frame the signed angle in degrees between A→B and A→C, seen from above, using atan2 of
 * the x and z parts. AngleSigned gives the same kind of angle about any normal n.
 */
using UnityEngine;

public class AngleTest : MonoBehaviour {

	/*
	http://answers.unity3d.com/questions/974985/calculating-signed-angle-between-two-vector3-on-pl.html

	*/

	public Transform a;
	public Transform b;
	public Transform c;

	void Update () {
		Vector3 A = a.position;
		Vector3 B = b.position;
		Vector3 C = c.position;

		Vector3 aB = B - A;
		Vector3 aC = C - A;
		float angle = ( Mathf.Atan2 (aB.z, aB.x) - Mathf.Atan2 (aC.z, aC.x) ) * Mathf.Rad2Deg;

		BSDebugger.Log(angle);

	}

	public static float AngleSigned(Vector3 v1, Vector3 v2, Vector3 n)
	{
		return Mathf.Atan2(
			Vector3.Dot(n, Vector3.Cross(v1, v2)),
			Vector3.Dot(v1, v2)) * Mathf.Rad2Deg;
	}
}
