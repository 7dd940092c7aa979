/*
 * Drives crowd animations and camera-flash particle rates from ball events. Dunks and scores raise
 * the flashes to the heavy rate and start the cheer. Scores and inbound readiness return the crowd
 * to sitting and normal flashes two seconds later. isCheering keeps Cheer and Sit from
 * re-triggering animators already in that state, and the cheer and sit booleans are one-shot
 * switches polled in Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrowdControl : MonoBehaviour
{
    public BallController ball;
    BallController.StatusID currentBallID;
    public bool cheer;
    public bool sit;
    public GameObject[] crowd;
    public ParticleSystem[] cameraFlashes;

    private float mediumFlash
    {
        get
        {
            return cameraFlashes[0].maxParticles / 2;
        }
    }
    private float heavyFlash {
        get {
            return cameraFlashes[0].maxParticles;
        }
    }
    /// <summary>
    /// Baseline emission rate, set at start and after each return to normal.
    /// </summary>
    private float normalFlash = 2f;

    public bool isCheering;

    void Start()
    {
        SetEmissionRate(normalFlash);
        ball.OnDunking += OnDunking;
        ball.OnReadyForInbound += OnReadyForInbound;
        ball.OnScoreThree += OnScore;
        ball.OnScoreTwo += OnScore;
    }

    private void OnScore(PlayerController obj)
    {
        SetEmissionRate(heavyFlash);
        Cheer();
        StartCoroutine(ReturnToNormalCrowd());
    }

    private void OnReadyForInbound(PlayerController obj)
    {
        StartCoroutine(ReturnToNormalCrowd());
    }

    /// <summary>
    /// Each call starts its own coroutine, so two events within two seconds schedule two resets.
    /// </summary>
    IEnumerator ReturnToNormalCrowd () {
        yield return new WaitForSeconds(2); 
        SetEmissionRate(normalFlash);
        Sit();
    }

    private void OnDunking(PlayerController obj)
    {
        BSDebugger.Log("DUNK CHEER");
        SetEmissionRate(heavyFlash);
        Cheer();
    }

    void Update()
    {
        if (cheer)
        {
            cheer = false;
            Cheer();
            Cheer();
        }
        if (sit)
        {
            sit = false;
            Sit();
        }
    }

    public void Cheer()
    {
        // While already cheering, further calls return at once and fire no triggers.
        if (isCheering) {
            return;
        }
        isCheering = true;
        foreach (var item in crowd)
        {
            item.GetComponent<Animator>().SetTrigger("StartCheer");
            item.GetComponent<Animator>().SetTrigger("StartCheer");
            SetEmissionRate(heavyFlash);
        }
    }

    public void Sit()
    {
        if (!isCheering) {
            return;
        }
        isCheering = false;
        foreach (var item in crowd)
        {
            item.GetComponent<Animator>().SetTrigger("StartSit");
            SetEmissionRate(normalFlash);
        }
    }

    /// <summary>
    /// Applies the same rate to every flash system in the array.
    /// </summary>
    public void SetEmissionRate(float rate)
    {
        foreach (var item in cameraFlashes)
        {
            item.emissionRate = rate;
        }
    }

}
