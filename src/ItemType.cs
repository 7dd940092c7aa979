using UnityEngine;

/// <summary>
/// Permanent is 0 and the default for unset fields.
/// </summary>
public enum ItemType {
    Permanent,
    Unlockable,
    Unlimited
}
