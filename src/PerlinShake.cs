using UnityEngine;
using System.Collections;

public class PerlinShake : MonoBehaviour {

    /// <summary>
    /// Inspector toggle. Setting it plays one shake and then resets itself.
    /// </summary>
    public bool test = false;
    public float duration = 0.5f;
    public float speed = 1.0f;
    public float magnitude = 0.1f;

    private Vector3 originalCamPos;
    private bool isShaking;

    private void Update()
    {
        if (test)
        {
            test = false;
            PlayShake();
        }
    }

    public void PlayShake()
    {
        // Stopping first restarts the shake cleanly, so two shakes never fight over the position;
        // a stopped shake puts the position back first, so the new one starts from it.
        StopAllCoroutines();
        if (isShaking) transform.localPosition = originalCamPos;
        StartCoroutine("Shake");
    }


    IEnumerator Shake()
    {


        float elapsed = 0.0f;

        // Captured once, so the position is restored exactly at the end even after many offset
        // frames.
        originalCamPos = transform.localPosition;
        isShaking = true;


        // A random noise offset makes each shake follow a different path.
        float randomStart = Random.Range(-1000.0f, 1000.0f);

        while (elapsed < duration)
        {

            elapsed += Time.deltaTime;

            float percentComplete = elapsed / duration;
            // Full strength for the first half, then fades linearly to 0. Example: at 75%
            // complete, damper = 1 - 0.5 = 0.5.
            float damper = 1.0f - Mathf.Clamp(2.0f * percentComplete - 1.0f, 0.0f, 1.0f);
            // map noise to [-1, 1]
            float alpha = randomStart + speed * percentComplete;

            // Noise in [0,1] mapped to [-1,1] so the offset swings both ways.
            float x = Util.Noise.GetNoise(alpha, 0f, 0f) * 2.0f - 1.0f;
            float y = Util.Noise.GetNoise(0f, alpha, 0.0f) * 2.0f - 1.0f;

            x *= magnitude * damper;
            y *= magnitude * damper;

            transform.localPosition = new Vector3(originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z);

            yield return null;
        }

        transform.localPosition = originalCamPos;
        isShaking = false;
    }
}
