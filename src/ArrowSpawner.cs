using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Added by TourManager.AddArrowSpawner to a button: places the tour arrow on it when its spot
/// is due, and clicking the button completes the spot and removes the arrow.
/// </summary>
public class ArrowSpawner : MonoBehaviour
{
    public TourSpot tourSpot;
    ArrowPopup arrow;

    /// <summary>
    /// Start, not Awake: tourSpot is assigned just after the component is added.
    /// </summary>
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
        arrow = TourManager.SpawnArrow(this);
    }

    void OnClick()
    {
        if (arrow == null)
            return;

        ModalPanel.Instance().DestroyArrow(arrow);
        arrow = null;
        TourManager.UnlockTour(tourSpot);
    }
}
