/*
 * Banner sizes numbered from 1; TABLET_BANNER is marked obsolete.
 */
using UnityEngine;

public enum IronSourceBannerSize
{
    BANNER = 1,
    LARGE_BANNER,
    RECTANGLE_BANNER,
    [System.Obsolete]TABLET_BANNER,
    SMART_BANNER
}
