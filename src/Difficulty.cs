/*
 * Difficulty levels; NONE is 0, then ROOKIE 1 through HARDCORE 4.
 */
using UnityEngine;

public enum Difficulty {
    NONE = 0,
    ROOKIE = 1,
    VETERAN = 2,
    LEGEND = 3,
    HARDCORE = 4
}
