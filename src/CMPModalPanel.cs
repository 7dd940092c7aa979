using UnityEngine;

/// <summary>
/// The consent pop-up; it sits on its own panel object, so it is open while that object is
/// active. The back and quit buttons ignore Escape while it is open.
/// </summary>
public class CMPModalPanel : MonoBehaviour
{
    public static bool IsActive()
    {
        CMPModalPanel panel = FindObjectOfType<CMPModalPanel>();
        return panel != null && panel.gameObject.activeInHierarchy;
    }
}
