/*
 * The saved playoff state of one conference: progress, current round, each round's bracket list
 * and the user's team. Every list starts empty.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// team is the user's team.
/// </summary>
[Serializable]
public class Playoffs
{
    public PlayoffsProgress status;
    public PlayOffRound currentRound;
    public List<RoundBracket> quarterBracket = new List<RoundBracket>();
    public List<RoundBracket> semiBracket = new List<RoundBracket>();
    public List<RoundBracket> finalBracket = new List<RoundBracket>();
    public Teams team;
}
