/*
 * Each frame, sorts the yaw of the face root, taken relative to the main camera, into one of six
 * FacingDirection sectors of 60 degrees.
 */
using UnityEngine;

public class PlayerDirection : MonoBehaviour
{
    private float north = 0f;
    private float north2 = 360f;
    private float south = 180f;
    private float east = 90f;
    private float west = 270f;
    private float northEast = 30f;
    private float northWest =330f;
    private float southEast =150f;
    private float southWest = 210f;

    private float amount = 30f;

    private Transform faceRootTransform;
    public FacingDirection facingDirection;

    void Awake ()
    {
        FaceSwapper faceController = GetComponentInChildren<FaceSwapper>();
        // The rotation source is the transform two levels above the face transform.
        faceRootTransform = faceController.faceTransform.parent.parent.transform;
    }

    // Use this for initialization
    void Start () {

        UpdateDirection();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateDirection();
    }

    public void UpdateDirection()
    {
        float rot = faceRootTransform.rotation.eulerAngles.y;

        rot -= Camera.main.transform.eulerAngles.y;
        // The difference is wrapped into 0 to 360. A face at 10 with the camera at 350 gives -340,
        // which wraps to 20 and falls in NorthEast.
        rot = rot % 360;
        if (rot < 0)
        {
            rot += 360f;
        }

        // Each sector spans amount (30) on either side of its centre, so the six sectors cover 0
        // to 360 with no gaps, from NorthEast at 0 to 60 through NorthWest at 300 to 360.
        if (rot >= (northEast - amount) && rot < (northEast + amount))
        {
            facingDirection = FacingDirection.NorthEast;
        }
        else if (rot >= (east - amount) && rot < (east + amount))
        {
            facingDirection = FacingDirection.East;
        }
        else if (rot >= (southEast - amount) && rot < (southEast + amount))
        {
            facingDirection = FacingDirection.SouthEast;
        }
        else if (rot >= (southWest - amount) && rot < (southWest + amount))
        {
            facingDirection = FacingDirection.SouthWest;
        }
        else if (rot >= (west - amount) && rot < (west + amount))
        {
            facingDirection = FacingDirection.West;
        }
        else if (rot >= (northWest - amount) && rot < (northWest + amount))
        {
            facingDirection = FacingDirection.NorthWest;
        }
    }
}
