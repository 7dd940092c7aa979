/*
 * One team's elimination round-robin record, kept inside the campaign's saved conference data.
 */
using System;

[Serializable]
public class EliminationTeam
{
    public Teams team;
    /// <summary>
    /// Playoff seeding sorts teams by this count, most first.
    /// </summary>
    public int wins;
    public int lose;
}
