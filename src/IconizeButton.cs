/*
 * Icon choice for a button: none, coin, or gem.
 */
using UnityEngine;

public enum IconizeButton {
    None,
    Coin,
    Gem
}
