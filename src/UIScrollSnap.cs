using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Snaps a horizontal ScrollRect to pages, one per active child of ScreensContainer, numbered
/// from 1. BeginDrag and EndDrag are wired to the scroll view's drag events; when a drag ends
/// the view eases to the nearest page and OnLerpDoneAction runs.
/// </summary>
public class UIScrollSnap : MonoBehaviour
{
    public Transform ScreensContainer;
    public int StartingScreen = 1;

    public System.Action OnLerpDoneAction;
    public System.Action OnDragAction;

    ScrollRect scrollRect;
    bool lerp;
    float lerpTarget;

    /// <summary>
    /// Must run before the other calls; the page count follows the active children, so it is
    /// called again after pages are shown or hidden.
    /// </summary>
    public void Init()
    {
        scrollRect = GetComponent<ScrollRect>();
        scrollRect.inertia = false;
        setScreen(StartingScreen);
    }

    int Screens
    {
        get
        {
            int count = 0;
            for (int i = 0; i < ScreensContainer.childCount; i++)
            {
                if (ScreensContainer.GetChild(i).gameObject.activeSelf)
                    count++;
            }
            return count;
        }
    }

    /// <summary>
    /// With 5 pages, page 3 is at 0.5.
    /// </summary>
    float PositionOf(int screen)
    {
        int screens = Screens;
        return screens > 1 ? (screen - 1) / (float)(screens - 1) : 0f;
    }

    public void setScreen(int index)
    {
        lerp = false;
        scrollRect.horizontalNormalizedPosition = PositionOf(index);
    }

    /// <summary>
    /// The page nearest the current position, from 1.
    /// </summary>
    public int CurrentScreen()
    {
        int screens = Screens;
        return screens > 1 ? Mathf.RoundToInt(scrollRect.horizontalNormalizedPosition * (screens - 1)) + 1 : 1;
    }

    public void BeginDrag()
    {
        if (!scrollRect.horizontal)
            return;

        lerp = false;
        if (OnDragAction != null)
            OnDragAction();
    }

    public void EndDrag()
    {
        if (!scrollRect.horizontal)
            return;

        lerpTarget = PositionOf(CurrentScreen());
        lerp = true;
    }

    void Update()
    {
        if (!lerp)
            return;

        float position = Mathf.Lerp(scrollRect.horizontalNormalizedPosition, lerpTarget, 10 * Time.deltaTime);
        if (Mathf.Abs(position - lerpTarget) < 0.001f)
        {
            position = lerpTarget;
            lerp = false;
        }
        scrollRect.horizontalNormalizedPosition = position;

        if (!lerp && OnLerpDoneAction != null)
            OnLerpDoneAction();
    }
}
