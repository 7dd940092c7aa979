using System.Collections.Generic;

/// <summary>
/// One team's match: its points by quarter (overtime quarters past the fourth count too) and the
/// stats of every roster player who has played.
/// </summary>
public class TeamStatsTracker
{
	private Teams team;
	private List<int> quarterScores = new List<int>();
	private List<PlayerStatsTracker> playerStats = new List<PlayerStatsTracker>();

	public void SetTeam(Teams team)
	{
		this.team = team;
	}

	public Teams GetTeam()
	{
		return team;
	}

	public void AddScore(int quarter, int points)
	{
		while (quarterScores.Count < quarter)
		{
			quarterScores.Add(0);
		}
		quarterScores[quarter - 1] += points;
	}

	/// <summary>
	/// Quarter is 1-based; a quarter not played yet is 0.
	/// </summary>
	public int GetQuarterScore(int quarter)
	{
		return quarter >= 1 && quarter <= quarterScores.Count ? quarterScores[quarter - 1] : 0;
	}

	public int GetOverallScore()
	{
		int total = 0;
		for (int i = 0; i < quarterScores.Count; i++)
		{
			total += quarterScores[i];
		}
		return total;
	}

	/// <summary>
	/// Puts a roster player on a court player: a player who has played before gets his stats back,
	/// a new one keeps the court player's fresh tracker.
	/// </summary>
	public PlayerStatsTracker AddPlayer(PlayerController player, int id)
	{
		PlayerStatsTracker stats = GetPlayerStats(id);
		if (stats == null)
		{
			stats = player.statsTracker;
			playerStats.Add(stats);
		}
		stats.AttachPlayer(player, id);
		return stats;
	}

	/// <summary>
	/// Null for a roster player who has not played.
	/// </summary>
	public PlayerStatsTracker GetPlayerStats(int playerIndex)
	{
		return playerStats.Find(s => s.GetID() == playerIndex);
	}

	/// <summary>
	/// Most points; a tie goes to more assists, rebounds, steals and blocks together.
	/// </summary>
	public PlayerStatsTracker GetMVP()
	{
		PlayerStatsTracker mvp = null;
		for (int i = 0; i < playerStats.Count; i++)
		{
			PlayerStatsTracker s = playerStats[i];
			if (mvp == null || s.score > mvp.score || (s.score == mvp.score && Others(s) > Others(mvp)))
			{
				mvp = s;
			}
		}
		return mvp;
	}

	static int Others(PlayerStatsTracker s)
	{
		return s.assist + s.reboundSuccess + s.stealSuccess + s.blockSuccess;
	}
}
