using UnityEngine;

/// <summary>
/// The tour arrow, created under its spawner's button by ModalPanel.SpawnArrow.
/// </summary>
public class ArrowPopup : MonoBehaviour
{
    public void Load(ArrowSpawner spawner)
    {
        transform.localPosition = spawner.tourSpot.arrowOffset;
        transform.localRotation = Quaternion.Euler(0f, 0f, spawner.tourSpot.arrowRotation);
    }
}
