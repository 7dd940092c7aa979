/// <summary>
/// Where a player stands relative to the basket he attacks.
/// </summary>
public enum PlayerArea
{
	BackCourt,
	CloseRange,
	MidRange,
	ThreePointLane,
	CloseRangeForElectrifiedDunk
}
