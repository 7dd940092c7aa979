using UnityEngine;

// One free-coin offer of a FreeCoinButton: its kind, the link or app it points at and the reward code it pays.
public class FreeCoinConfig : ScriptableObject
{
    public FreeCoinType freeType;
    public string url;
    public string rewardCode;
    public string appId;
}
