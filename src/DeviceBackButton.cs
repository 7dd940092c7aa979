/*
 * Routes the Escape key to one back handler at a time. Enabling or disabling any instance makes
 * CheckDepth rescan all instances found in the scene. Only the UI instance with the highest canvas
 * depth is marked on top, while instances without a CanvasRenderer stay on top. Update fires the
 * event only when on top and neither modal panel is showing.
 */
using UnityEngine;
using UnityEngine.Events;

#pragma warning disable 618
public class DeviceBackButton : MonoBehaviour
{
    public UnityEvent backEvent;

    [HideInInspector]
    public bool isOnTop = true;
    void OnEnable()
    {
        CheckDepth(null);
    }

    void CheckDepth(DeviceBackButton exemptedBackButton) {
        var backButtons = FindObjectsOfType<DeviceBackButton>();
        int highestDepth = 0;

        DeviceBackButton highestBackButton = null;
        for (int i = 0, iMax = backButtons.Length; i < iMax; i++)
        {
            var backButton = backButtons[i];
            // OnDisable passes this instance, so a button being turned off cannot win.
            if (backButton == exemptedBackButton)
            {
                continue;
            }
            var canvasRenderer = backButton.GetComponent<CanvasRenderer>();
            if (canvasRenderer != null)
            {
                var canvas = backButton.transform.root.GetComponent<Canvas>();
                // Score is the renderer's absolute depth plus 1000 per sorting-order step of the
                // root canvas: order 2 at depth 15 scores 2015, beating order 1 at depth 900
                // (1900).
                if (canvas != null && canvasRenderer.absoluteDepth + (canvas.sortingOrder * 1000) > highestDepth)
                {
                    highestDepth = canvasRenderer.absoluteDepth + (canvas.sortingOrder * 1000);
                    highestBackButton = backButton;
                }
            }
        }
        for (int i = 0, iMax = backButtons.Length; i < iMax && iMax > 1; i++) // only bother changing it if it's not the only one (it's default on)
        {
            if (backButtons[i].GetComponent<CanvasRenderer>())
                backButtons[i].isOnTop = false;
            else
                backButtons[i].isOnTop = true;

        }

        if (highestBackButton != null)
        {
            highestBackButton.isOnTop = true;
        }
    }
    void OnDisable()
    {
        CheckDepth(this);
    }

    void Update()
    {
        if (!isOnTop)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.Escape) && !ModalPanel.IsActive() && !CMPModalPanel.IsActive() && backEvent != null)
        {
            backEvent.Invoke();
        }
    }
}
