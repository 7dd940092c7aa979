/*
 * Records a player's team, jersey number, portrait path and whether the character was created.
 */
using System;
using UnityEngine;

[Serializable]
public class TeamPlayerData
{
    public Teams teamID;
    public int jerseyNumber;
    public string portraitLocation;
    public bool isCreatedCharacter;
}
