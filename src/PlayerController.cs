/*
 * Runs one basketball player. Awake builds a finite state machine with one state for each
 * ActionStateID. Each Update runs the current state's Act, passes user control between this player
 * and the teammate, counts down the speed boost, applies any pending main state and classifies the
 * court area. Action requests go through QueueActionState and ChangeActionState. These switch the
 * machine at once, or hold the request in a queue until the player returns to the main Control or
 * AutoControl state. Initialize must run before Update does any gameplay work, because it assigns
 * the animator controller and basket transform that most methods read.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// The rotation speeds multiply deltaTime in the Slerp calls of Move. ANALOG_SMOOTH_FACTOR is
    /// how far per second SimulateAnalogDirection may move the faked stick.
    /// </summary>
    const float NORMAL_ROTATION_SPEED = 10f;
    const float PASS_LOOKING_ROTATION_SPEED = 1f;
    const float BALL_HANDLE_ROTATION_SPEED = 20f;
    const float ANALOG_SMOOTH_FACTOR = 4f;
    /// <summary>
    /// matchupFacingRange is the floor distance under which a defender turns to face the matchup.
    /// defenseStance caps the stance value, so stance runs from 2 when touching down to 0 at a
    /// distance of 2 or more.
    /// </summary>
    const float matchupFacingRange = 2f;
    const float defenseStance = 2f;

    public TauntType taunt;
    [System.Serializable]
    public enum TauntType
    {
        None,
        Win,
        Lose,
        Cheer
    }
    /// <summary>
    /// Every value except NullStateID is cast to int and used as the key of one FSM state in
    /// MakeFSM. NullStateID marks an empty queue or no pending main state.
    /// </summary>
    [System.Serializable]
    public enum ActionStateID
    {
        NullStateID,
        Control,
        AutoControl,
        Blocking,
        Pass,
        Shooting,
        Layup,
        Dunk,
        PumpFake,
        Steal,
        GatherStep,
        Push,
        Jumper,
        Inbound,
        Knockback,
        Rebound,
        Idle
    }
    //---------------
    //PLAYER PROPERTY
    //---------------
    public int id = 0;
    /// <summary>
    /// Refreshed every Update with the name of the running FSM state.
    /// </summary>
    public string currentAction;

    //action property
    [HideInInspector]
    public Transform thisTransform;
    public ElectrifiedDunk electrifiedDunk;

    //animator controller
    [HideInInspector]
    public PlayerAnimatorController animatorController;

    //action state property
    public FSMSystem fsmAction;

    /// <summary>
    /// Must be assigned before Initialize, which copies its basketTransform.
    /// </summary>
    public BasketController basketController;
    [HideInInspector]
    public Transform basketTransform;
    public AnimationCurve jumpCurve;
    public Transform rightHandTransform;
    public Transform leftHandTransform;

    public Vector3 dunkBallPosition;
    public BallController ball;

    public Vector3 handPosition
    {
        get
        {
            var lPos = leftHandTransform.position +
                leftHandTransform.up * -ball.ballRadius * 1f +
                leftHandTransform.right * -ball.ballRadius * .5f;

            var rPos = rightHandTransform.position +
                    rightHandTransform.up * ball.ballRadius*1f +
                    rightHandTransform.right * ball.ballRadius*.5f;

            var ballx = animatorController.ballX;
            // With softMirror 1 this keeps ballX as is, and with softMirror -1 it becomes 1 -
            // ballX, so a ballX of 0.2 gives 0.8 and the blend leans to the right hand. lPos is
            // offset down and left of the left hand by the ball radius, and rPos up and right of
            // the right hand.
            ballx = Mathf.Abs(1 - (animatorController.softMirror+1)*.5f - ballx);
            var ballHandlePosition = lPos + (rPos - lPos) * ballx;

            // While dribbling on the ground, the floor point is 0.25 in front of the body and
            // spread 0.4 to either side by ballx. The horizontal blend toward the hand runs ballY
            // through jumpCurve twice, and the height goes from one ball radius at ballY 0 to the
            // hand height at ballY 1.
            if (animatorController.isBallHandle && animatorController.isGrounded)
            {
                var dribblePosition = Vector3.Lerp(thisTransform.position - thisTransform.right * .4f,
                                              thisTransform.position + thisTransform.right * .4f, ballx);
                dribblePosition += thisTransform.forward * 0.25f;

                var v = Vector3.Lerp(dribblePosition, ballHandlePosition, 1 - jumpCurve.Evaluate(jumpCurve.Evaluate(1 - animatorController.ballY)));
                ballHandlePosition.x = v.x;
                ballHandlePosition.z = v.z;
                ballHandlePosition.y = Mathf.Lerp(ball.ballRadius, ballHandlePosition.y, animatorController.ballY);
            }
            return ballHandlePosition;
        }
    }

    PlayerController.ActionStateID _mainActionStatedID;
    /// <summary>
    /// Setting this also shows the user indicator only for Control, so playerIndicator must be
    /// assigned before the first assignment.
    /// </summary>
    public PlayerController.ActionStateID mainActionStatedID
    {
        get
        {
            return _mainActionStatedID;
        }
        set
        {
            _mainActionStatedID = value;
            if (_mainActionStatedID == PlayerController.ActionStateID.Control)
            {
                playerIndicator.ShowUserIndicator(true);
            }
            else
            {
                playerIndicator.ShowUserIndicator(false);
            }
        }
    }
    
    /// <summary>
    /// Pending main state; NullStateID, the default, means nothing is pending. Update applies it
    /// once the machine is back in Control or AutoControl.
    /// </summary>
    public PlayerController.ActionStateID nextMainActionStateID;
    public int courtBasketID;


    public PlayerController teammatePlayer;
    public int playerID;

    public GameObject PlayerAvatarGO;
     
    public bool isInitialized = false;
    public Action<PlayerController> onReadyTriggered;

    /// <summary>
    /// When matchups are switched, the defended player is the original matchup's teammate, so code
    /// that needs the current opponent reads this rather than originalMatchup.
    /// </summary>
    public PlayerController matchupPlayer
    {
        get
        {
            if (isSwitchedMatchup)
            {
                return originalMatchup.teammatePlayer;
            }
            return originalMatchup;
        }
    }

    public List<PlayerController.ActionStateID> actionStateQueues;

    /// <summary>
    /// Works as a first-in, first-out queue over actionStateQueues. Reading returns the oldest
    /// entry, or NullStateID when the queue is empty. Assigning NullStateID removes the oldest
    /// entry, and any other value is appended, duplicates included.
    /// </summary>
    PlayerController.ActionStateID queuedActionStatedID
    {
        get
        {
            if (actionStateQueues.Count > 0)
            {
                return actionStateQueues[0];
            }
            return PlayerController.ActionStateID.NullStateID;
        }
        set
        {
            if (value == PlayerController.ActionStateID.NullStateID)
            {
                if (actionStateQueues.Count > 0)
                {
                    actionStateQueues.RemoveAt(0);
                }
                return;
            }
            actionStateQueues.Add(value);
        }
    }

    public void ClearActionQueue()
    {
        actionStateQueues.Clear();
    }

    [HideInInspector]
    public PlayerIndicator playerIndicator;
    public bool canDribble = true;

    public float moveSpeed; //move speed per second
    public float speedBoostDuration;
    public float knockback;
    public Vector3 moveDirection;
    public BSGameManager gameManager;

    public Vector3 position
    {
        get
        {
            return thisTransform.position;
        }
        set
        {
            thisTransform.position = value;
        }
    }

    public Vector3 floorPosition
    {
        get
        {
            return thisTransform.position.FloorPosition();
        }
    }

    public PlayerStatsTracker statsTracker;
    public PlayerRatingAnalyzer rating;
    public PlayerSituationAnalyzer situation;
    public PlayerTendencyAnalyzer tendency;

    private FaceSwapper faceSwapper;

    public PlayerController originalMatchup;
    private bool isSwitchedMatchup;

    public bool isLefty;
    public float height;
    public bool isGrounded = true;
    public float jumpshotLeap = 1f;

               
    /// <summary>
    /// Creates the queue, resets movement to a base speed of 6 per second and builds the stats and
    /// analyzer helpers, each given this player. It then builds the state machine, so fsmAction
    /// exists from the start.
    /// </summary>
    void Awake()
    {
        this.actionStateQueues = new List<PlayerController.ActionStateID>();
        this.thisTransform = this.transform;
        this.moveDirection = Vector3.zero;
        this.speedBoostDuration = 0f;
        this.moveSpeed = 6f;
        this.canDribble = true;
        this.statsTracker = new PlayerStatsTracker(this);
        this.rating = new PlayerRatingAnalyzer(this);
        this.situation = new PlayerSituationAnalyzer(this);
        this.tendency = new PlayerTendencyAnalyzer(this);
        
        MakeFSM();
    }

    void OnDestroy()
    {
        statsTracker.RemovePlayerControllerReference();
    }

    InControl.InputDevice inputDevice;

    /// <summary>
    /// Only the ball owner can be electrified, either through the team's momentum bar or through an
    /// active electrified dunk.
    /// </summary>
    public bool IsElectrified()
    {
        if (this.ball.ownerPlayer == this)
        {
            return (MomentumBarManager.IsTeamElectrified(this) || electrifiedDunk.isActive);
        }
        return false;
    }

    public bool CanUseElectrifiedDunk()
    {
        if (this.ball.ownerPlayer == this)
        {
            return MomentumBarManager.CanUseElectrifiedDunk(this);
        }
        return false;
    }

    /// <summary>
    /// True for the ball owner when an electrified dunk can still be used or one is already active.
    /// </summary>
    public bool HasElectrifiedBall()
    {
        if (this.ball.ownerPlayer == this)
        {
            return (CanUseElectrifiedDunk() || electrifiedDunk.isActive);
        }
        return false;
    }


    //---------------------
    #region //Move Property
    //---------------------

    public void UpdateFaceMode(FaceSwapper.FaceMode mode)
    {
        // Any mode other than the enum default is replaced by expression1 or expression2 at about
        // even odds, so only the default mode reaches ChangeFaceMode unchanged.
        if (mode != default(FaceSwapper.FaceMode))
        {
            if (UnityEngine.Random.value > 0.5f)
            {
                mode = FaceSwapper.FaceMode.expression1;
            }
            else
            {
                mode = FaceSwapper.FaceMode.expression2;
            }
        }
        faceSwapper.ChangeFaceMode(mode);
    }

    /// <summary>
    /// True when either this player or the teammate is user controlled, so teammatePlayer must be
    /// set before this is read.
    /// </summary>
    public bool isUserTeam
    {
        get
        {
            return (this.mainActionStatedID == PlayerController.ActionStateID.Control 
                || this.teammatePlayer.mainActionStatedID == PlayerController.ActionStateID.Control);
        }
    }

    #endregion

    public int GetTeamMomentumLevel()
    {
        // The product is positive when momentumSide and courtBasketID share a sign and negative
        // when they differ, for example 1 * -1 = -1.
        return BSGameManager.momentumSide * this.courtBasketID;
    }

    void Start()
    {

    }

    /// <summary>
    /// Reads the animator controller and face swapper from child objects and the basket transform
    /// from basketController. Until isInitialized is set here, Update, OnEnable and OnDisable do no
    /// gameplay work.
    /// </summary>
    public void Initialize()
    {
        animatorController = GetComponentInChildren<PlayerAnimatorController>();
        this.basketTransform = basketController.basketTransform;

        faceSwapper = GetComponentInChildren<FaceSwapper>();

        isInitialized = true;
    }

    /// <summary>
    /// Speed from the ratings plus a boost based on the time left in speedBoostDuration, which
    /// Update counts down to 0.
    /// </summary>
    public float MoveSpeed()
    {
        return rating.GetMoveSpeed() + rating.GetSpeedBoost(this.speedBoostDuration);
    }

    /// <summary>
    /// This player's flag flips first, so matchupPlayer already resolves to the new opponent before
    /// that opponent and its teammate receive the same value. All four flags end up equal.
    /// </summary>
    public void SwitchMatchup()
    {
        isSwitchedMatchup = !isSwitchedMatchup;
        this.teammatePlayer.isSwitchedMatchup = isSwitchedMatchup;
        this.matchupPlayer.isSwitchedMatchup = isSwitchedMatchup;
        this.matchupPlayer.teammatePlayer.isSwitchedMatchup = isSwitchedMatchup;
    }

    /// <summary>
    /// Only this team's two flags are cleared. The opponents' flags keep their values.
    /// </summary>
    public void RestoreMatchup()
    {
        isSwitchedMatchup = false;
        this.teammatePlayer.isSwitchedMatchup = false;
    }

    void Update()
    {
        // Set before the initialization check, so the inspector shows the state name even before
        // Initialize runs.
        currentAction = ((PlayerController.ActionStateID)this.fsmAction.CurrentStateID).ToString();

        if (!isInitialized)
        {
            return;
        }

        if (fsmAction != null)
        {
            fsmAction.CurrentState.Act(Time.deltaTime);
        }

        // A user-controlled player without the ball hands control to the teammate when L or the
        // device's Action3 is pressed. Both calls are soft, so each main state is AutoControl for
        // now. The teammate's main state becomes Control on its next Update through
        // nextMainActionStateID.
        if (this.mainActionStatedID == PlayerController.ActionStateID.Control)
        {
            if (!this.isOnBall())
            {
                inputDevice = InControl.InputManager.ActiveDevice;

                if (Input.GetKeyDown(KeyCode.L) || inputDevice.Action3.WasPressed)
                {
                    this.SetupControl(false, false, true);
                    this.teammatePlayer.SetupControl(true, false, true);
                }
            }
        }

        // If the teammate has control but this player holds the ball on offense under AutoControl,
        // control moves to this player, so the user steers the ball handler.
        if (this.teammatePlayer.mainActionStatedID == PlayerController.ActionStateID.Control)
        {
            if (this.isOnBall())
            {
                if (this.mainActionStatedID == PlayerController.ActionStateID.AutoControl)
                {
                    this.SetupControl(true, false, true);
                    this.teammatePlayer.SetupControl(false, false, true);
                }
            }
        }

        // Counts the boost down by frame time and clamps it at 0 once it runs out.
        if (speedBoostDuration > 0)
        {
            speedBoostDuration -= Time.deltaTime;
            if (speedBoostDuration <= 0)
            {
                speedBoostDuration = 0;
            }
        }

        //action controller
        if (nextMainActionStateID != ActionStateID.NullStateID)
        {
            mainActionStatedID = nextMainActionStateID;

            if (fsmAction.CurrentStateID == (int)ActionStateID.Control
                || fsmAction.CurrentStateID == (int)ActionStateID.AutoControl)
            {
                ChangeActionState(nextMainActionStateID);
                nextMainActionStateID = ActionStateID.NullStateID;
            }
        }

        EvaluateArea();
    }

    /// <summary>
    /// Classifies the area only while in Control or AutoControl, so playerArea keeps its last value
    /// during actions. An x with the opposite sign to courtBasketID is BackCourt. Otherwise a
    /// distance under 3.5 is CloseRange, under the ball's three-point range MidRange, and anything
    /// further ThreePointLane. With courtBasketID 1, x = -2 gives BackCourt at any distance.
    /// </summary>
    void EvaluateArea()
    {
        if (IsCurrentState(ActionStateID.Control)
           || IsCurrentState(ActionStateID.AutoControl))
        {
            float dis = GetFloorDistanceFromBasket();
            if (thisTransform.position.x * courtBasketID < 0)
            {
                playerArea = PlayerArea.BackCourt;
            }
            else if (dis < 3.5f)
            {
                playerArea = PlayerArea.CloseRange;
            }
            else if (dis < ball.GetThreePointRange())
            {
                playerArea = PlayerArea.MidRange;
            }
            else
            {
                playerArea = PlayerArea.ThreePointLane;
            }
        }
    }

    /// <summary>
    /// soft keeps the main state at AutoControl even for the user, and Control then arrives through
    /// nextMainActionStateID. Without force, the machine switch waits for Update; with force, it
    /// moves to the main state now. For example, (true, false, false) sets main and pending to
    /// Control, while (true, false, true) sets main AutoControl and pending Control. The indicator
    /// follows willUserControl, not the main state.
    /// </summary>
    public void SetupControl(bool willUserControl, bool force = false, bool soft = false)
    {
        if (willUserControl && !soft)
        {
            this.mainActionStatedID = PlayerController.ActionStateID.Control;
        }
        else
        {
            this.mainActionStatedID = PlayerController.ActionStateID.AutoControl;
        }

        if (!force)
        {
            if (willUserControl)
            {
                nextMainActionStateID = PlayerController.ActionStateID.Control;
            }
            else
            {
                nextMainActionStateID = PlayerController.ActionStateID.AutoControl;
            }
        }
        else
        {
            ChangeActionState(this.mainActionStatedID);
        }

        playerIndicator.ShowUserIndicator(willUserControl);
    }

    /// <summary>
    /// Written by EvaluateArea. Shoot reads it to choose between a dunk or layup and a jump shot.
    /// </summary>
    public PlayerArea playerArea;

    //-----------------------------
    #region Action State Property
    //-----------------------------

    void MakeFSM()
    {
        fsmAction = new FSMSystem();

        ControlActionState controlActionState = new ControlActionState((int)ActionStateID.Control);
        controlActionState.player = this;
        fsmAction.AddState(controlActionState);

        AutoControlState autoControlState = new AutoControlState((int)ActionStateID.AutoControl);
        autoControlState.player = this;
        fsmAction.AddState(autoControlState);

        BlockingActionState blockActionState = new BlockingActionState((int)ActionStateID.Blocking);
        blockActionState.player = this;
        fsmAction.AddState(blockActionState);

        PassActionState passActionState = new PassActionState((int)ActionStateID.Pass);
        passActionState.player = this;
        fsmAction.AddState(passActionState);

        ShootingActionState shootingActionState = new ShootingActionState((int)ActionStateID.Shooting);
        shootingActionState.player = this;
        fsmAction.AddState(shootingActionState);

        LayupActionState layupActionState = new LayupActionState((int)ActionStateID.Layup);
        layupActionState.player = this;
        fsmAction.AddState(layupActionState);

        DunkActionState dunkActionState = new DunkActionState((int)ActionStateID.Dunk);
        dunkActionState.player = this;
        fsmAction.AddState(dunkActionState);

        PumpFakeActionState pumpfakeActionState = new PumpFakeActionState((int)ActionStateID.PumpFake);
        pumpfakeActionState.player = this;
        fsmAction.AddState(pumpfakeActionState);

        StealActionState stealActionState = new StealActionState((int)ActionStateID.Steal);
        stealActionState.player = this;
        fsmAction.AddState(stealActionState);

        GatherStepActionState gatherActionState = new GatherStepActionState((int)ActionStateID.GatherStep);
        gatherActionState.player = this;
        fsmAction.AddState(gatherActionState);

        PushActionState pushActionState = new PushActionState((int)ActionStateID.Push);
        pushActionState.player = this;
        fsmAction.AddState(pushActionState);

        JumperActionState jumperActionState = new JumperActionState((int)ActionStateID.Jumper);
        jumperActionState.player = this;
        fsmAction.AddState(jumperActionState);

        InboundActionState inboundActionState = new InboundActionState((int)ActionStateID.Inbound);
        inboundActionState.player = this;
        fsmAction.AddState(inboundActionState);

        KnockbackActionState knockbackActionState = new KnockbackActionState((int)ActionStateID.Knockback);
        knockbackActionState.player = this;
        fsmAction.AddState(knockbackActionState);

        ReboundActionState reboundActionState = new ReboundActionState((int)ActionStateID.Rebound);
        reboundActionState.player = this;
        fsmAction.AddState(reboundActionState);

        IdleActionState idleActionState = new IdleActionState((int)ActionStateID.Idle);
        idleActionState.player = this;
        fsmAction.AddState(idleActionState);
    }

    /// <summary>
    /// From a resting state (none, Control, AutoControl or Idle) the change happens now. Otherwise
    /// the request is appended to the queue and starts when the running action asks
    /// ChangeActionState to return to the main state.
    /// </summary>
    public void QueueActionState(PlayerController.ActionStateID newActionStateID)
    {
        if (this.fsmAction.CurrentStateID == (int)PlayerController.ActionStateID.NullStateID
            || this.fsmAction.CurrentStateID == (int)PlayerController.ActionStateID.Control
            || this.fsmAction.CurrentStateID == (int)PlayerController.ActionStateID.AutoControl
            || this.fsmAction.CurrentStateID == (int)PlayerController.ActionStateID.Idle)
        {
            ChangeActionState(newActionStateID);
        }
        else
        {
            queuedActionStatedID = newActionStateID;
        }
    }

    /// <summary>
    /// When the request is for the main state and something is queued, the oldest queued action
    /// runs instead and is removed. For example, with Pass queued and Control as the main state, a
    /// call with Control starts Pass and empties the queue. While the game is not in play, only
    /// Idle, Inbound and Jumper may start; any other request returns without a change, and an
    /// action taken from the queue this way is not put back.
    /// </summary>
    public void ChangeActionState(PlayerController.ActionStateID newActionStateID)
    {
        PlayerController.ActionStateID nextActionStateID = newActionStateID;
        if (queuedActionStatedID != ActionStateID.NullStateID
            && newActionStateID == mainActionStatedID)
        { 
            nextActionStateID = queuedActionStatedID;
            queuedActionStatedID = ActionStateID.NullStateID;
        }

        if (!this.gameManager.isPlay
            && nextActionStateID != ActionStateID.Idle
            && nextActionStateID != ActionStateID.Inbound
            && nextActionStateID != ActionStateID.Jumper)
        {
            return;
        }

        fsmAction.ChangeState((int)nextActionStateID);
    }

    public void Shoot()
        {
            // Each call replaces electrifiedDunk with the manager's result, and an active result
            // makes the player dunk from any area.
            electrifiedDunk = MomentumBarManager.UseElectrifiedDunk(this);
            if(electrifiedDunk.isActive)
            {
                ChangeActionState(PlayerController.ActionStateID.Dunk);
            }
            else if (this.playerArea == PlayerArea.CloseRange)
            {
                // The dunk chance starts at 0.25 and rises with the dunk rating times the tendency
                // handicap. A rating of 0.8 with a handicap of 1 gives 0.25 + 0.75 * 0.8 = 0.85.
                // Outside close range, BackCourt included, the player takes a jump shot.
                float rate = 0.25f + 0.75f * rating.dunk.GetValue()*this.tendency.GetDunkHandicap();
            
                bool validForDunk = UnityEngine.Random.value < rate;
                if (validForDunk)
                {
                    ChangeActionState(PlayerController.ActionStateID.Dunk);
                }
                else
                {
                    ChangeActionState(PlayerController.ActionStateID.Layup);
                }

            }
            else
            {
                ChangeActionState(PlayerController.ActionStateID.Shooting);
            }
        }


    /// <summary>
    /// On defense against an owned ball (the ball's teamID is minus courtBasketID), the player
    /// pushes when the owner is more than 3 away, the nearest opponent is under 3 and the ball is
    /// not mid-pass; otherwise it tries a steal. When no one owns the ball or this team owns it,
    /// the player pushes.
    /// </summary>
    public void StealPush()
    {
        PlayerController opponent = null;
        float dis = GetNearestFloorOpponent(out opponent);

        if (this.ball.ownerPlayer != null)
        {
            if (this.ball.teamID == -this.courtBasketID)
            {
                float disFromBallOwner = 0f;
                if (this.ball.ownerPlayer == this.matchupPlayer)
                {
                    disFromBallOwner = this.situation.floorDistanceFromMatchup.GetValue();
                }
                else
                {
                    disFromBallOwner = this.situation.floorDistanceFromMatchupTeammate.GetValue();
                }

                if (disFromBallOwner > 3 && dis < 3 && ball.currentStatusID != BallController.StatusID.Passed)
                {
                    ChangeActionState(PlayerController.ActionStateID.Push);
                }
                else
                {
                    ChangeActionState(PlayerController.ActionStateID.Steal);
                }
            }
            else
            {
                ChangeActionState(PlayerController.ActionStateID.Push);
            }
        }
        else
        {
            ChangeActionState(PlayerController.ActionStateID.Push);
        }
    }


    /// <summary>
    /// First tries to grab a loose ball within range 1, then turns and moves the player along
    /// moveDirection. A direction longer than 1 is cut to length 1, so combined input is not faster
    /// than straight input.
    /// </summary>
    public void Move(float deltaTime)
    {
        GrabLooseBall();

        //NOTE: normailize the moveDirection
        if (moveDirection.sqrMagnitude > 1f) moveDirection.Normalize();

        if (moveDirection != Vector3.zero)
        {

            // Holding the ball without being allowed to dribble, the player only turns toward the
            // input at rate 6 and does not move.
            if (this.ball.ownerPlayer == this && this.ball.currentStatusID == BallController.StatusID.Handled && !canDribble)
            {
                thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation,
                                                          ExtensionMethods.LookRotationY(thisTransform.position, thisTransform.position + moveDirection),
                                                          deltaTime * 6f);
            }
            else
            {                
                Vector3 lookPosition = thisTransform.position + moveDirection;
                float stance = 0f;

                // While the ball belongs to the opponents and is not loose, the defender faces the
                // matchup when closer than 2. The stance grows as the gap closes: a gap of 0.5
                // gives 1.5, and a gap of 2 or more gives 0.
                if (this.ball.ownerPlayer != this && this.ball.teamID == matchupPlayer.courtBasketID 
                    && this.ball.currentStatusID != BallController.StatusID.LooseBall)
                {
                   float disMatchup = this.situation.floorDistanceFromMatchup.GetValue(0.3f);
                   if (disMatchup < matchupFacingRange)
                   {
                       lookPosition = matchupPlayer.thisTransform.position.FloorPosition();
                   }
                   stance = disMatchup;
                   if (stance > defenseStance) stance = defenseStance;
                   stance = defenseStance - stance;
                }
                
                //Stance
                animatorController.stance = stance;

                if (animatorController.hasBall && !animatorController.isBallHandle)
                {
                    animatorController.isBallHandle = true;
                }

                //reset to default speed anyway
                float lookRotationSpeed = NORMAL_ROTATION_SPEED;
    
                //override rotation speed if immdiate need
                if (this.ball.currentStatusID == BallController.StatusID.Passed
                    && this.ball.ownerPlayer != null
                    && this.ball.ownerPlayer == this.teammatePlayer)
                {
                    //look to the ball if passed to teammate
                    lookPosition = ball.position;
                    lookRotationSpeed = PASS_LOOKING_ROTATION_SPEED;
                }
                
                // These dot products split the input into forward and sideways parts in the
                // player's own frame. They drive the mirroring and the animator speeds below.
                float forwardLookDotSignal = Vector3.Dot(thisTransform.forward, moveDirection);
                float rightLookDotSignal = Vector3.Dot(thisTransform.right, moveDirection);
                
                if (this.ball.ownerPlayer == this && this.ball.currentStatusID == BallController.StatusID.Handled
                    && animatorController.isBallHandle)
                {
                    // Without a speed boost, a sideways input beyond 0.25 either way picks the
                    // dribbling side by mirroring the animation. Input between -0.25 and 0.25
                    // keeps the current side, so small stick movements do not flip it.
                    if (this.speedBoostDuration <= 0f)
                    {
                        if (rightLookDotSignal > 0.25)
                        {
                            animatorController.Mirror(false);
                        }
                        if (rightLookDotSignal < -0.25)
                        {
                            animatorController.Mirror(true);
                        }
                    }

                    lookRotationSpeed = BALL_HANDLE_ROTATION_SPEED;
                }

                // The turn rate scales with sqrMagnitude, so input of length 0.5 turns at a
                // quarter of the full rate.
                thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation,
                                                        ExtensionMethods.LookRotationY(thisTransform.position, lookPosition),
                                                         deltaTime * lookRotationSpeed * moveDirection.sqrMagnitude);

                // Advances by MoveSpeed per second along the input and clamps to the court before
                // pushing out of the opponents.
                Vector3 nextPosition = thisTransform.position + moveDirection * MoveSpeed() * deltaTime;
                nextPosition = LimitBounds(nextPosition);

                //if touch the blockers
                float blockFootDefinedRadius = 0.5f;
                float disFromMatchup = this.situation.floorDistanceFromMatchup.GetValue();
                // Closer than 0.5 to an opponent, the next position is pushed straight away from
                // that opponent by the overlap, so a distance of 0.3 moves it 0.2 further out. The
                // distances come from the situation analyzer rather than from nextPosition.
                if (disFromMatchup < blockFootDefinedRadius)
                {
                    nextPosition += (nextPosition - matchupPlayer.thisTransform.position.FloorPosition()).normalized * (blockFootDefinedRadius - disFromMatchup);
                }
                disFromMatchup = this.situation.floorDistanceFromMatchupTeammate.GetValue();
                if (disFromMatchup < blockFootDefinedRadius)
                {
                    nextPosition += (nextPosition - matchupPlayer.teammatePlayer.thisTransform.position.FloorPosition()).normalized * (blockFootDefinedRadius - disFromMatchup);
                }

                thisTransform.position = nextPosition;
                animatorController.isRunning = true;

                thisTransform.position = nextPosition;
                // Each animator speed is its part of the input times MoveSpeed times 0.2, so a
                // speed of 6 straight ahead gives a forwardSpeed of 1.2.
                animatorController.forwardSpeed = forwardLookDotSignal* MoveSpeed() * 0.2f;
                animatorController.sideSpeed = rightLookDotSignal * MoveSpeed() * 0.2f;
            }
        }
        else
        {
            animatorController.isRunning = false;
            animatorController.forwardSpeed = 0f;
            animatorController.sideSpeed = 0f;
        }

        // Time spent handling the ball adds to ballHog even while the player stands still.
        if (this.ball.ownerPlayer == this && this.ball.currentStatusID == BallController.StatusID.Handled
            && animatorController.isBallHandle)
        {
            statsTracker.ballHog += deltaTime;
        }
    }

    /// <summary>
    /// Grabs only a loose ball within range, 1 by default, using the analyzer's distance, and
    /// returns whether the grab succeeded. hasBall is set to that result either way. On success, if
    /// the teammate was user controlled, non-soft SetupControl calls make this player's main state
    /// Control at once. With the debug setting isBeckMode, that control swap is skipped.
    /// </summary>
    public bool GrabLooseBall(float range = 1f)
    {
        bool rez = false;
        if (this.ball.currentStatusID == BallController.StatusID.LooseBall
                   && situation.distanceFromBall.GetValue() < range)
        {
            rez = this.ball.Grabbed(this, false);

            this.animatorController.hasBall = rez;

            if (BSDebugger.debugSetings.isBeckMode)
            {
                return rez;
            }

            if (rez)
            {
                //if teammate is user controlled make AI control
                if (this.teammatePlayer.mainActionStatedID == PlayerController.ActionStateID.Control)
                {
                    this.SetupControl(true);
                    this.teammatePlayer.SetupControl(false);
                }
            }
        }
        return rez;
    }

    /// <summary>
    /// Clamps x and z to the court bounds plus a margin and leaves y unchanged. The margin is 0
    /// while this player handles the ball, or while the ball is Passed with the teammate as owner;
    /// otherwise it is 1, so an off-ball player stops at COURT_BOUNDS_X + 1.
    /// </summary>
    public Vector3 LimitBounds(Vector3 nextPosition)
    {
        float playerRadius = 0f;
        if (this.ball.currentStatusID == BallController.StatusID.Handled && this.ball.ownerPlayer == this
            || this.ball.currentStatusID == BallController.StatusID.Passed && this.ball.ownerPlayer == this.teammatePlayer)
        {
            playerRadius = 0f;
        }
        else
        {
            playerRadius = 1f;
        }

        if (nextPosition.x > BSGameplaySettings.COURT_BOUNDS_X + playerRadius) nextPosition.x = BSGameplaySettings.COURT_BOUNDS_X + playerRadius;
        else if (nextPosition.x < -BSGameplaySettings.COURT_BOUNDS_X - playerRadius) nextPosition.x = -BSGameplaySettings.COURT_BOUNDS_X - playerRadius;

        if (nextPosition.z > BSGameplaySettings.COURT_BOUNDS_Z + playerRadius) nextPosition.z = BSGameplaySettings.COURT_BOUNDS_Z + playerRadius;
        else if (nextPosition.z < -BSGameplaySettings.COURT_BOUNDS_Z - playerRadius) nextPosition.z = -BSGameplaySettings.COURT_BOUNDS_Z - playerRadius;

        return nextPosition;
    }

    #endregion

    #region SHOOTING/DUNK

    public float GetAccuracy(float accuracyDelay=0)
    {
        float shootDifficulty = BSGameplaySettings.shoot_difficulty;
        float distance = situation.floorDistanceFromBasket.GetValue(accuracyDelay);
        float accuracy;
        // From distance 8 onward, accuracy falls with distance. Rating 0.8 at distance 10 gives
        // 0.8 / 2 = 0.4. At exactly 8 it is the rating, where the blend below ends.
        if (distance >= 8f)
        {
            accuracy = rating.shoot.GetValue() / (distance * 0.5f - 3f);
        }
        else
        {
            // Inside 8, accuracy blends from the rating toward 1 as the player nears the basket. A
            // rating of 0.6 at distance 4 gives a factor of 0.5 and an accuracy of 0.6 + 0.4 * 0.5
            // = 0.8; at distance 0 it is 1.
            var distFactor = (8f - distance) / 8f;
            accuracy = rating.shoot.GetValue() + (1 - rating.shoot.GetValue()) * distFactor;
        }
        return accuracy;
    }


    #endregion

    #region UTIL

    public int GetPointDifferential()
    {
        return gameManager.GetPointDifferential(courtBasketID);
    }

    public bool IsCurrentState(PlayerController.ActionStateID stateID)
    {
        return fsmAction.CurrentStateID == (int)stateID;
    }

    #endregion

    #region AI Controller

    public Vector3 fakeAnalogDirection;

    /// <summary>
    /// Fakes stick input for AI. The target goes through Norm, then the stored direction moves
    /// toward it by at most 4 per second and becomes moveDirection. A full reversal from (1,0,0) to
    /// (-1,0,0) therefore takes half a second.
    /// </summary>
    public void SimulateAnalogDirection(Vector3 _fakeAnalogDirection)
    {
        _fakeAnalogDirection = _fakeAnalogDirection.Norm();

        fakeAnalogDirection = Vector3.MoveTowards(fakeAnalogDirection, _fakeAnalogDirection, Time.deltaTime * ANALOG_SMOOTH_FACTOR);
        this.moveDirection = fakeAnalogDirection;
    }

    /// <summary>
    /// Divides the angle from AbsAngleAxisXZ, taken at this player's floor position, by 180, so 90
    /// degrees gives 0.5.
    /// </summary>
    public float AngleBetweenPositions(Vector3 fromPos, Vector3 toPos)
    {
        float rez = ExtensionMethods.AbsAngleAxisXZ(thisTransform.position.FloorPosition(), fromPos, toPos);
        if (rez != 0) rez = rez / 180;

        return rez;
    }

    #endregion

    public void UpdateShootAccuracyIndicator(float accuracy)
    {
        playerIndicator.UpdateShootAccuracyIndicator(accuracy);

    }

    #region OBJECT PROPERTY

    /// <summary>
    /// Guarded by isInitialized, because animatorController is assigned only in Initialize.
    /// </summary>
    void OnEnable()
    {
        if (isInitialized)
        {
            animatorController.thisAnimator.enabled = true;
        }
    }

    void OnDisable()
    {
        if (isInitialized)
        {
            animatorController.thisAnimator.enabled = false;
        }
    }

    #endregion

    #region Utilities and Getters

    //get updated basket position
    public Vector3 GetBasketPosition()
    {
        var basketPosition = basketTransform.position;
        return basketPosition; 
    }

    /// <summary>
    /// Returns the smaller floor distance to the two opponents and gives that opponent through the
    /// out parameter. A tie goes to the matchup.
    /// </summary>
    public float GetNearestFloorOpponent(out PlayerController opponent)
    {
        float rez = 0;
        float disMatch = Vector3.Distance(this.thisTransform.position.FloorPosition(), this.matchupPlayer.thisTransform.position.FloorPosition());
        float disTeamMatch = Vector3.Distance(this.thisTransform.position.FloorPosition(), this.matchupPlayer.teammatePlayer.thisTransform.position.FloorPosition());
        if (disMatch <= disTeamMatch)
        {
            rez = disMatch;
            opponent = this.matchupPlayer;
        }
        else
        {
            rez = disTeamMatch;
            opponent = this.matchupPlayer.teammatePlayer;
        }
        return rez;
    }

    public float GetFloorDistanceFromOpponent(PlayerController opponent)
    {
        var dist = Vector3.Distance(this.thisTransform.position, opponent.thisTransform.position.FloorPosition());
        return dist;
    }

    public float GetDistanceFromMatchup()
    {
        var dist = Vector3.Distance(this.thisTransform.position, matchupPlayer.thisTransform.position);
        return dist;
    }

    public float GetDistanceFromBall(Vector3 offset = new Vector3())
    {
        var dist = Vector3.Distance(thisTransform.position + Vector3.up + offset, ball.thisTransform.position);
        return dist;
    }

    public float GetFloorDistanceFromBall(Vector3 offset = new Vector3())
    {
        var dist = Vector3.Distance(thisTransform.position.FloorPosition() + Vector3.up + offset, ball.thisTransform.position.FloorPosition());
        return dist;
    }
    /// <summary>
    /// ball.ownerPlayer must be set before calling this.
    /// </summary>
    public float GetDistanceFromBallOwner()
    {
        var dist = Vector3.Distance(thisTransform.position, ball.ownerPlayer.thisTransform.position);
        return dist;
    }

    public float GetDistanceFromBasket()
    {
        var basketPosition = GetBasketPosition();
        var distanceFromBasket = Vector3.Distance(thisTransform.position, basketPosition);
        return distanceFromBasket;
    }

    public float GetFloorDistanceFromBasket()
    {
        var distanceFromBasket = thisTransform.position.FloorDistance(GetBasketPosition().FloorPosition());
        return distanceFromBasket;
    }
 
    /// <summary>
    /// If the teammate is not in this player's main state, this player counts as closer. Otherwise
    /// the nearer of the two on the floor wins, and a tie returns false for both.
    /// </summary>
    public bool IsCloserToBall()
    {
        if (teammatePlayer.fsmAction.CurrentStateID != (int)mainActionStatedID) return true;

        var disA = Vector3.Distance(thisTransform.position.FloorPosition(), ball.thisTransform.position.FloorPosition());
        var disB = Vector3.Distance(teammatePlayer.thisTransform.position.FloorPosition(), ball.thisTransform.position.FloorPosition());
        return disA < disB;
    }

    public bool IsCloserForOffensiveRebound()
    {
        if (teammatePlayer.fsmAction.CurrentStateID != (int)mainActionStatedID) return true;
        var disA = Vector3.Distance(thisTransform.position.FloorPosition(), basketController.fixedBasketPosition.FloorPosition());
        var disB = Vector3.Distance(teammatePlayer.thisTransform.position.FloorPosition(), basketController.fixedBasketPosition.FloorPosition());
        return disA < disB;
    }

    /// <summary>
    /// The offensive check above measures to this player's basket, and this defensive one to the
    /// matchup's basket.
    /// </summary>
    public bool IsCloserForDefensiveRebound()
    {
        if (teammatePlayer.fsmAction.CurrentStateID != (int)mainActionStatedID) return true;
        var disA = Vector3.Distance(thisTransform.position.FloorPosition(), this.matchupPlayer.basketController.fixedBasketPosition.FloorPosition());
        var disB = Vector3.Distance(teammatePlayer.thisTransform.position.FloorPosition(), this.matchupPlayer.basketController.fixedBasketPosition.FloorPosition());
        return disA < disB;
    }

    public bool isOffense()
    {
        return this.ball.teamID == this.courtBasketID;
    }

    public bool isOnBall()
    {
        // The ball counts as held while it is handled, in a layup or in a shot, and only on
        // offense.
        var onBall = (ball.ownerPlayer == this && (ball.currentStatusID == BallController.StatusID.Handled || ball.currentStatusID == BallController.StatusID.Layup || ball.currentStatusID == BallController.StatusID.Shooting) && isOffense());
        return onBall;
    }

    public bool isOffBall()
    {
        var offBall = (ball.ownerPlayer == teammatePlayer && ball.currentStatusID == BallController.StatusID.Handled && isOffense());
        return offBall;
    }
    public bool isLooseBall()
    {
        return ball.ownerPlayer != this;
    }

    #endregion
}
