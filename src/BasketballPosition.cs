/*
 * The five basketball positions, numbered 0 to 4 in declaration order.
 */
using UnityEngine;

public enum BasketballPosition {
    PointGuard,
    ShootingGuard,
    SmallForward,
    PowerForward,
    Center
}
