/*
 * Banner placement; TOP is 1, so BOTTOM is 2 and no value is 0.
 */
using UnityEngine;

public enum IronSourceBannerPosition
{
    TOP = 1,
    BOTTOM
}
