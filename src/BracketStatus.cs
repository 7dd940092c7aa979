/*
 * State of a bracket match: still being played, or which side won.
 */
using UnityEngine;

public enum BracketStatus {
    OnGoing,
    TeamAWinner,
    TeamBWinner
}
