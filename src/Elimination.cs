using System;
using System.Collections.Generic;

/// <summary>
/// A round robin: elimTeams[0] is the user's team, round counts the rounds played.
/// </summary>
[Serializable]
public class Elimination
{
    public ElimRoundProgress status;
    public List<EliminationTeam> elimTeams = new List<EliminationTeam>();
    public int round;
}
