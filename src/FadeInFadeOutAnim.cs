using UnityEngine;

/// <summary>
/// Fades this object's CanvasGroup in (Show) or out (Hide) over duration seconds.
/// </summary>
public class FadeInFadeOutAnim : MonoBehaviour
{
    public float duration = 0.25f;
    float targetAlpha = 1f;

    public void Show()
    {
        targetAlpha = 1f;
    }

    public void Hide()
    {
        targetAlpha = 0f;
    }

    void Update()
    {
        CanvasGroup group = GetComponent<CanvasGroup>();
        group.alpha = Mathf.MoveTowards(group.alpha, targetAlpha, Time.deltaTime / duration);
    }
}
