/*
 * Fade modes: in, out, both, or any of these after a collision.
 */
using UnityEngine;

public enum FadeInOutStatus {
    In,
    Out,
    InOut,
    In_OutAfterCollision,
    InAfterCollision,
    OutAfterCollision,
    InOutAfterCollision
}
