using UnityEngine;

/// <summary>
/// Equippable is 0 and the default for unset fields.
/// </summary>
public enum ItemType {
    Equippable,
    Unlockable,
    Unlimited
}
