/*
 * Pulses a UI element's scale like a heartbeat: a hard beat, then a soft beat 0.75 seconds later,
 * then the next hard beat 0.25 seconds after that. Each beat shrinks back to 1 at one unit per
 * second.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBeat : MonoBehaviour
{
    RectTransform rect;

    bool isSoft = false;
    float scale = 1;
    float elapsed = 1;
    public float hardScale = 1.5f;
    public float softScale = 1.25f;

    void Awake()
    {
        rect = GetComponent<RectTransform>();
        scale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (elapsed > 0)
        {
            elapsed -= Time.deltaTime;
        }
        else
        {
            if (isSoft)
            {
                // Adding the negative leftover keeps the one-second cycle from drifting with frame
                // time.
                elapsed = 0.25f + elapsed;
                scale = softScale;
            }
            else
            {
                elapsed = 0.75f + elapsed;
                scale = hardScale;
            }

            isSoft = !isSoft;
        }

        if (scale > 1)
            scale -= Time.deltaTime;

        if (scale < 1)
            scale = 1;

        rect.localScale = Vector3.one * scale;
    }
}
