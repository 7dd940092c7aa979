using UnityEngine;

/// <summary>
/// Fades this object's CanvasGroup in (Show) or out (Hide) over duration seconds.
/// </summary>
public class FadeInFadeOutAnim : MonoBehaviour
{
    public float duration = 0.25f;
    float targetAlpha = 1f;
    CanvasGroup group;

    void Awake()
    {
        group = GetComponent<CanvasGroup>();
    }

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
        group.alpha = Mathf.MoveTowards(group.alpha, targetAlpha, Time.deltaTime / duration);
    }
}
