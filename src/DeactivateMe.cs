/*
 * Turns its own GameObject off as soon as it awakes.
 */
using UnityEngine;

public class DeactivateMe : MonoBehaviour
{
    private void Awake()
    {
        gameObject.SetActive(false);
    }
}
