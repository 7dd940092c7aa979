/*
 * Drives a child Animator for a basketball player. Property setters push state flags straight into
 * animator bools, and action methods set id parameters and fire triggers. Update writes movement
 * values in and reads ball and axis values out each frame. All parameter ids come from one static
 * PlayerAnimatorHash shared by every instance, whose unlocked-move lists supply random shot, dunk,
 * crossover, dribble and taunt ids; a positive debug modifier overrides those picks. Mirror sets
 * the animator bool at once, while softMirror eases toward -1 or 1 over time.
 */
using UnityEngine;

public class PlayerAnimatorController : MonoBehaviour
{
    /// <summary>
    /// Found in Awake on this object or its children; every setter and action method uses it, so
    /// none of them may run before Awake.
    /// </summary>
    [HideInInspector]
    public Animator thisAnimator;

    /// <summary>
    /// Static, so all players share one unlock evaluation. Awake evaluates it, and OnDestroy of any
    /// instance clears the flag so the next Awake re-reads the locked moves.
    /// </summary>
    public static PlayerAnimatorHash hash = new PlayerAnimatorHash();
    private bool _isGrounded, _hasBall, _isRunning, _isBallHandle;

    public float ballX, ballY, ballZ;
    public bool isMirror;
    public float softMirror = 1f;

    public bool isGrounded
    {
        get { return _isGrounded; }
        set
        {
            _isGrounded = value;
            
            thisAnimator.SetBool(hash.grounded, _isGrounded);
        }
    }

    public bool hasBall
    {
        get { return _hasBall; }
        set
        {
            _hasBall = value;
            thisAnimator.SetBool(hash.has_ball, _hasBall);
        }
    }

    public bool isRunning
    {
        get { return _isRunning; }
        set
        {
            _isRunning = value;
            thisAnimator.SetBool(hash.running, _isRunning);
        }
    }

    /// <summary>
    /// The animator flag is isBallHandle AND hasBall, taken at set time; setting hasBall to false
    /// later does not clear ball_handle on its own.
    /// </summary>
    public bool isBallHandle
    {
        get { return _isBallHandle; }
        set
        {
            _isBallHandle = value;
            thisAnimator.SetBool(hash.ball_handle, _isBallHandle && _hasBall);
        }
    }

    private void Awake()
    {
        {
            thisAnimator = GetComponentInChildren<Animator>();
            hash.EvaluateUnlockedMoves();
        }
    }

	/// <summary>
	/// Pushes the initial flags through the setters so the animator bools match the backing fields;
	/// isBallHandle is set after hasBall, so its flag ends false either way.
	/// </summary>
	void Start ()
    {
        hasBall = false;
        isRunning = false;
        isBallHandle = false;
        isGrounded = true;
    }

    private void OnDestroy()
    {
        hash.isLocksEvaluated = false;
    }

    // Update is called once per frame
    void Update ()
    {
        // Reads the ball position back from animator parameters each frame and exposes it through
        // the public fields.
        ballX = thisAnimator.GetFloat(hash.ballX);
        ballY = thisAnimator.GetFloat(hash.ballY); 
        ballZ = thisAnimator.GetFloat(hash.ballZ);

        thisAnimator.SetFloat(hash.forwardspeed, forwardSpeed);
        // Side speed is doubled both for the sidespeed parameter and in the combined speed below.
        thisAnimator.SetFloat(hash.sidespeed, sideSpeed * 2);
        thisAnimator.SetFloat(hash.stance, stance);

        // Example: forwardSpeed -0.5 and sideSpeed 0.25 give (0.5 + 0.5) × -1 × 4 = -4 for speed.
        float forwardSpd = Mathf.Abs(forwardSpeed);
        float sideSpd = Mathf.Abs(sideSpeed) * 2;
        
        // The sign factor restores the direction of forwardSpeed; a forwardSpeed of 0 counts as
        // forward.
        thisAnimator.SetFloat(hash.speed, (forwardSpd + sideSpd) * (forwardSpeed < 0f ? -1f : 1f) * 4);

        // softMirror moves 5 units per second toward -1 when mirrored and toward 1 otherwise, so a
        // full swing takes about 0.4 s. It can overshoot by one frame's step before the else
        // branch clamps it on the next frame.
        if (isMirror)
        {
            if (softMirror > -1)
            {
                softMirror -= Time.deltaTime * 5;
            } else
            {
                softMirror = -1;
            }
        } else
        {
            if (softMirror < 1)
            {
                softMirror += Time.deltaTime * 5;
            } else
            {
                softMirror = 1;
            }
        }

        axisY = thisAnimator.GetFloat(hash.AxisY);
    }

    /// <summary>
    /// Time of the last dribble sound; at most one plays per half second. Starting at 0, it keeps
    /// bounces within the first half second of play time silent.
    /// </summary>
    private float lastBounce;

    private void OnBounce()
    {
        if (BSSoundManager.instance != null && lastBounce + 0.5f < Time.time)
        {
            lastBounce = Time.time;
            BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_dribble, 0.25f);
        }
    }

    public void PumpFake()
    {
        thisAnimator.SetTrigger(hash.pump_fake);
    }

    /// <summary>
    /// Writes the animator bool only on a change; Update then eases softMirror toward the new side.
    /// </summary>
    public void Mirror(bool willMirror)
    {
        if (isMirror == willMirror) //No need to switch isMirror every frame
            return;

        isMirror = willMirror;

        thisAnimator.SetBool(hash.isMirror, isMirror);
    }

    public float forwardSpeed, sideSpeed, stance, axisY;

    /// <summary>
    /// Crossover and dribble ids are sent as float parameters, unlike the integer ids of the other
    /// moves.
    /// </summary>
    public void Crossover()
    {
        var crossoverId = hash.GetCrossoverId();
        var dribbleId = hash.GetDribbleId();

        if (BSDebugger.debugSetings.crossoverModifier > 0)
        {
            crossoverId = BSDebugger.debugSetings.crossoverModifier;
        }
        if (BSDebugger.debugSetings.dribbleModifier > 0)
        {
            dribbleId = BSDebugger.debugSetings.dribbleModifier;
        }

        thisAnimator.SetFloat(hash.dribble_id, dribbleId);
        thisAnimator.SetFloat(hash.crossover_id, crossoverId);
        thisAnimator.ResetTrigger(hash.crossover);
        thisAnimator.SetTrigger(hash.crossover);
    }

    public void Push()
    {
        thisAnimator.SetTrigger(hash.push);
    }

    public void Knockback()
    {
        isGrounded = false;
        thisAnimator.SetTrigger(hash.knockback);
    }

    public void KnockbackFall()
    {
        isGrounded = false;
        thisAnimator.SetTrigger(hash.knockback_fall);
    }

    /// <summary>
    /// The layup id comes from the caller and defaults to 0, not from the unlocked list.
    /// </summary>
    public void LaunchLayup(int layupId = 0)
    {
        Mirror(false);
        isGrounded = false;
        thisAnimator.SetInteger(hash.layup_id, layupId);
        thisAnimator.SetTrigger(hash.layup_launch);
    }

    public void WinTaunt()
    {
        isGrounded = false;
        var tauntId = hash.GetTauntId();
        if (BSDebugger.debugSetings.tauntModifier > 0)
        {
            tauntId = BSDebugger.debugSetings.tauntModifier;
        }

        thisAnimator.SetInteger(hash.win_taunt_id, tauntId);
        thisAnimator.SetTrigger(hash.win_taunt);
    }

	public void Pass()
    {
        Mirror(false);
        isBallHandle = false;
        hasBall = false;
    	// Random.Range with integers excludes the upper bound, so passId is 1 to 5.
    	int passId = Random.Range(1, 6);
        thisAnimator.SetInteger(hash.pass_id, passId);
    	thisAnimator.SetTrigger(hash.passing);
    }

    public void Steal()
    {
        // Random.Range(1, 3) returns 1 or 2, so a steal is mirrored about half the time.
        Mirror(Random.Range(1, 3) == 1);
        thisAnimator.SetTrigger(hash.steal);
    }

    public void ResetShot()
    {
        thisAnimator.ResetTrigger(hash.shot_launch);
        thisAnimator.ResetTrigger(hash.shot_release);
    }

    public void LaunchShot(bool isLefty = false)
    {
        // ResetShot clears any stale launch and release triggers before the new launch trigger;
        // lefty shots play mirrored.
        var shotId = hash.GetShotId();
        if (BSDebugger.debugSetings.shotModifier > 0)
        {
            shotId = BSDebugger.debugSetings.shotModifier;
        }

        isGrounded = false;
        ResetShot();
        Mirror(isLefty);
        thisAnimator.SetInteger(hash.shot_id, shotId);
        thisAnimator.SetTrigger(hash.shot_launch);
    }

    public void ReleaseShot()
    {
        hasBall = false;
        thisAnimator.SetTrigger(hash.shot_release);
    }

    public void ResetDunk()
    {
        thisAnimator.ResetTrigger(hash.dunk_slam);
        thisAnimator.ResetTrigger(hash.dunk_hang);
        thisAnimator.ResetTrigger(hash.dunk_launch);
    }

    /// <summary>
    /// Kept after LaunchDunk so that SlamDunk sends the same id as slam_id; a SlamDunk before any
    /// LaunchDunk sends 0.
    /// </summary>
    private int dunkId;

    public void LaunchDunk()
    {
        Mirror(false);
        isGrounded = false;
        dunkId = hash.GetDunkId();
        if (BSDebugger.debugSetings.dunkModifier > 0)
        {
            dunkId = BSDebugger.debugSetings.dunkModifier;
        }

        // Keeps debug modifiers within 1 to maxDunkId; for example, a modifier of 50 plays dunk
        // 36.
        dunkId = Mathf.Clamp(dunkId, 1, hash.maxDunkId);
        ResetDunk();
        thisAnimator.SetInteger(hash.dunk_id, dunkId);
        thisAnimator.SetTrigger(hash.dunk_launch);
    }

    public void SlamDunk()
    {
        var slamId = dunkId;

        thisAnimator.SetInteger(hash.slam_id, slamId);
        thisAnimator.SetTrigger(hash.dunk_slam);
    }

    public void HangDunk()
    {
        hasBall = false;
        thisAnimator.SetTrigger(hash.dunk_hang);
    }

    public void JumpReach()
    {
        Mirror(Random.value > .5f);

        isGrounded = false;
        thisAnimator.ResetTrigger(hash.block);
        thisAnimator.ResetTrigger(hash.jump_reach);
        thisAnimator.SetTrigger(hash.jump_reach);
    }

    public void JumpBlock()
    {
        Mirror(false);
        thisAnimator.SetTrigger(hash.block);
    }

    public void ReboundJump()
    {
        Mirror(false);

        isGrounded = false;
        thisAnimator.ResetTrigger(hash.rebound_fall);
        thisAnimator.ResetTrigger(hash.rebound_jump);
        thisAnimator.SetTrigger(hash.rebound_jump);
    }

    public void ReboundFall()
    {
        thisAnimator.SetTrigger(hash.rebound_fall);
    }

    public void JumpTip()
    {
        isGrounded = false;
        thisAnimator.SetTrigger(hash.jumper_jump);
    }

    public void Idle()
    {
        thisAnimator.SetTrigger(hash.Idle);
    }
}
