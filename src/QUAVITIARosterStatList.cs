/*
 * Writes one PlayerStatsTracker's score, assists and successful rebounds, steals and blocks into
 * five Text labels, and rewrites all five on every call.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A player's live match stats; "-" when the player has none.
/// </summary>
public class QUAVITIARosterStatList : MonoBehaviour
{
    public Text points;
    public Text assists;
    public Text rebounds;
    public Text steals;
    public Text blocks;

    /// <summary>
    /// Each label has its own null check, so the caller does not need to guard a null tracker.
    /// </summary>
    public void UpdateStat(PlayerStatsTracker stats)
    {
        points.text = stats == null ? "-" : stats.score.ToString();
        assists.text = stats == null ? "-" : stats.assist.ToString();
        rebounds.text = stats == null ? "-" : stats.reboundSuccess.ToString();
        steals.text = stats == null ? "-" : stats.stealSuccess.ToString();
        blocks.text = stats == null ? "-" : stats.blockSuccess.ToString();
    }
}
