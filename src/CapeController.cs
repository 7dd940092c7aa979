/*
 * Drives a cape's Animator from its object's own motion. Each frame it projects the movement since
 * a trailing previous position onto the local right, up and backward axes, smooths those values
 * and feeds them into two blend parameters. A slowly lagging forward vector adds a sideways sway
 * while the object turns.
 */
using UnityEngine;

public class CapeController : MonoBehaviour
{
		private float dirX;
		private float dirY;
		private float dirZ;
		private float dirRot;
		private Animator thisAnimator;
		private Transform thisTransform;

		private Vector3 prevPosition;
		private Vector3 frontPosition;
	
		void Awake ()
		{
				thisTransform = transform;
				prevPosition = thisTransform.position;
				thisAnimator = GetComponent<Animator> ();
				frontPosition = thisTransform.forward;

		}
	
		// Update is called once per frame
		void Update ()
		{
			
				Vector3 dir = thisTransform.position - prevPosition;
				float X = Vector3.Dot (dir, thisTransform.right * 6f);
				float Y = Vector3.Dot (dir, thisTransform.up * 6f);
				float Z = Vector3.Dot (dir, thisTransform.forward * -3f);

				frontPosition = Vector3.Lerp (frontPosition, thisTransform.forward, Time.deltaTime);
				// After a turn, the lagging forward vector points partly along the new right axis,
				// so this dot product, scaled by 9, gives the sway term.
				float rot = Vector3.Dot (frontPosition, thisTransform.right * 9f);

				dirX = Mathf.Lerp (dirX, X, Time.deltaTime * 15);
				dirY = Mathf.Lerp (dirY, Y, Time.deltaTime * 15);
				dirZ = Mathf.Lerp (dirZ, Z, Time.deltaTime * 15);
				dirRot = Mathf.Lerp (dirRot, rot, Time.deltaTime * 30);

				thisAnimator.SetFloat ("dirX", dirX + dirRot);
				thisAnimator.SetFloat ("dirY", dirY + dirZ);

				// Moving prevPosition only partway to the current position keeps an offset while
				// motion continues, so the cape eases back instead of snapping when the object
				// stops.
				prevPosition = Vector3.Lerp (prevPosition, thisTransform.position, Time.deltaTime * 10);
		}
}
