/// <summary>
/// Playoff rounds in play order; PlayOffSimulator steps through them with ++ and &lt;=, so
/// reordering them changes the progression.
/// </summary>
public enum PlayOffRound
{
    Quarter,
    Semi,
    Finals
}
