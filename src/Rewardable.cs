/*
 * Reward definition: a code, coin and gem amounts, and the header and message for each.
 */
using System;
using UnityEngine;

[Serializable]
public class Rewardable
{
    public string code;
    [HideInInspector]
    public string title;
    public int coins;
    public int gems;
    public string coinHeader;
    public string coinMessage;
    public string gemHeader;
    public string gemMessage;
    /// <summary>
    /// NonSerialized, so this flag is never written out and holds false after deserialization.
    /// </summary>
    [NonSerialized]
    public bool isRewarded;

}
