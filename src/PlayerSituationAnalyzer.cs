/// <summary>
/// The player's distances on the court, readable now or with a reaction delay.
/// </summary>
public class PlayerSituationAnalyzer
{
	public PlayerSituationValue floorDistanceFromMatchup;
	public PlayerSituationValue floorDistanceFromMatchupTeammate;
	public PlayerSituationValue distanceFromBall;
	public PlayerSituationValue floorDistanceFromBasket;

	/// <summary>
	/// Each value gets a lambda over player rather than a number, so every distance is computed
	/// from current positions when read. The matchup values need matchupPlayer, and for the second
	/// one its teammatePlayer, to be set by then.
	/// </summary>
	public PlayerSituationAnalyzer(PlayerController player)
	{
		floorDistanceFromMatchup = new PlayerSituationValue(
			() => player.floorPosition.FloorDistance(player.matchupPlayer.floorPosition));
		floorDistanceFromMatchupTeammate = new PlayerSituationValue(
			() => player.floorPosition.FloorDistance(player.matchupPlayer.teammatePlayer.floorPosition));
		distanceFromBall = new PlayerSituationValue(() => player.GetDistanceFromBall());
		floorDistanceFromBasket = new PlayerSituationValue(() => player.GetFloorDistanceFromBasket());
	}
}
