/*
 * Two-state progress flag: ongoing (0) or completed (1).
 */
using UnityEngine;
public enum DataStatus {
    ongoing	
    ,
    completed
}
