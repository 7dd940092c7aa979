/*
 * Conferences with explicit values 0 to 4; CupType numbers its cups in a different order.
 */
using UnityEngine;

public enum Conference {
    AllFilipinoCup = 0,

    Commisioner	= 1,
    
    Governors = 2,

    Renrivik = 3,

    Christmas = 4
}
