/*
 * Shows its object only on the first enable; every later enable hides it.
 */
using UnityEngine;

public class DisplayOnce : MonoBehaviour
{

    public static bool isShown;

    void OnEnable()
    {
        if (isShown)
        {
            gameObject.SetActive(false);
        }

        isShown = true;
    }
}
