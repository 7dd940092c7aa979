/*
 * A serializable record that pairs two teams with each side's win count and a status.
 */
using System;

[Serializable]
public class RoundBracket
{
    public Teams teamA;
    public Teams teamB;
    public int teamAWins;
    public int teamBWins;
    public BracketStatus status;
}
