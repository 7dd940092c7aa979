/// <summary>
/// The final score of a campaign match: teamA is the user's team.
/// </summary>
public class MatchInfo
{
    public int teamAScore;
    public int teamBScore;
}
