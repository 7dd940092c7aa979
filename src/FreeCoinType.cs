/*
 * Serializable ways to earn free coins: an install, opening a link, or watching ads.
 */
using UnityEngine;

[System.Serializable]
public enum FreeCoinType{
    AppInstalled,
    OpenURL,
    WatchAds
}
