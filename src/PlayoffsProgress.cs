/// <summary>
/// Where the user's playoff run stands; PlayOffSimulator applies results only while it is
/// InProgress.
/// </summary>
public enum PlayoffsProgress
{
    NotStarted,
    InProgress,
    Champion,
    Eliminated
}
