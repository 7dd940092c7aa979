/// <summary>
/// Whether a conference's elimination round is still being played or has finished.
/// </summary>
public enum ElimRoundProgress
{
    InProgress,
    Finished
}
