/// <summary>
/// How a player likes to play, from his position and ratings: bigs dunk, shooters shoot, guards pass.
/// </summary>
public class PlayerTendencyAnalyzer
{
	private PlayerController player;

	public PlayerTendencyAnalyzer(PlayerController player)
	{
		this.player = player;
	}

	string PositionCode
	{
		get
		{
			BasketPlayer basketPlayer = player.rating.basketPlayer;
			return basketPlayer == null ? null : basketPlayer.positionCode;
		}
	}

	/// <summary>
	/// Multiplies the close-range dunk chance: centres 1.2 down to point guards 0.8.
	/// </summary>
	public float GetDunkHandicap()
	{
		switch (PositionCode)
		{
			case "C": return 1.2f;
			case "PF": return 1.1f;
			case "SG": return 0.9f;
			case "PG": return 0.8f;
			default: return 1f;
		}
	}

	/// <summary>
	/// 0..1: how readily an open outside shot is taken rather than driving on.
	/// </summary>
	public float GetOutsideShotTendency()
	{
		return UnityEngine.Mathf.Clamp01(0.5f + (player.rating.shoot.GetValue() - player.rating.dunk.GetValue()) * 0.5f);
	}

	/// <summary>
	/// 0..1: how readily the ball goes to an open teammate; guards pass more.
	/// </summary>
	public float GetPassTendency()
	{
		float positionBias = (PositionCode == "PG" || PositionCode == "SG") ? 0.15f : 0f;
		return UnityEngine.Mathf.Clamp01(player.rating.pass.GetValue() * 0.7f + positionBias);
	}
}
