/*
 * A struct, so assigning it copies both teams and both scores.
 */
using UnityEngine;

public struct CurrentBattle {
    public Teams teamA;
    public int teamAScore;
    public Teams teamB;
    public int teamBScore;
}
