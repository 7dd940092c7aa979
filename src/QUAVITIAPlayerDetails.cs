/*
 * Holds Text labels for a player's name and eight ratings, set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class QUAVITIAPlayerDetails : MonoBehaviour 
{
    public Text name;

    public Text speed;
    public Text threePt;
    public Text dunk;
    public Text pass;
    public Text drible;
    public Text steal;
    public Text block;
    public Text clutch;
}
