using System;

/// <summary>
/// One rating of the player's BasketPlayer as 0..1 (the roster rates 0..100); 0.5 while no player is set.
/// </summary>
public class PlayerRatingValue
{
	private PlayerRatingAnalyzer analyzer;
	private Func<BasketPlayer, int> rating;

	public PlayerRatingValue(PlayerRatingAnalyzer analyzer, Func<BasketPlayer, int> rating)
	{
		this.analyzer = analyzer;
		this.rating = rating;
	}

	public float GetValue()
	{
		if (analyzer.basketPlayer == null)
		{
			return 0.5f;
		}
		return rating(analyzer.basketPlayer) / 100f;
	}
}
