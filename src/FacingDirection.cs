/*
 * Eight compass facings: four cardinal, then four diagonal.
 */
using UnityEngine;

[ExecuteInEditMode]
public enum FacingDirection {
    North, South,
    East, West,
    NorthEast, NorthWest, 
    SouthEast, SouthWest    
}
