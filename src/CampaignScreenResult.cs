/*
 * Four campaign screen values, numbered 0 to 3 in declaration order.
 */
using UnityEngine;

public enum CampaignScreenResult
{
    Team,
    Conference,
    Elimination,
    Playoffs
}
