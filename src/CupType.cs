/*
 * Cup kinds; NONE is 6, after the real cups numbered 0 to 5.
 */
using UnityEngine;
using Boomlagoon.JSON;

public enum CupType {
    NONE = 6,
    COMMISSIONERS_CUP = 0,
    ALLFILIPINO_CUP = 1,
    RENRIVIK_CUP = 2,
    GOVERNORS_CUP = 3,
    GRANDSLAM_CUP = 4,
    CHRISTMAS_CUP = 5,
}
