/*
 * Runs the single basketball as a state machine keyed by currentStatusID. Action methods such as
 * Pass, AlleyPass, Shot, Blocked, Fumble and Jumpball only set up a flight by filling
 * originalPosition, targetPosition, duration, lob and elapsed. LateUpdate then moves the ball
 * along that flight every frame and, when elapsed reaches duration, resolves the outcome. That
 * means a catch through Grabbed, a score or miss, or a decaying floor bounce, with the matching
 * event raised to subscribers. Ownership and team side live in ownerPlayer and teamID, and Grabbed
 * reads both to decide between rebound, steal and turnover events.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class BallController : MonoBehaviour {
	/// <summary>
	/// Holds the most recently awakened BallController, assigned in Awake and read through
	/// Instance.
	/// </summary>
	static BallController instance = null;

	public static BallController Instance{
		get {
			return instance;
		}
	}

	/// <summary>
	/// Raises OnDunking subscribers for the given player directly, without changing the ball's
	/// status.
	/// </summary>
	public void OnDunkEnter(PlayerController player){
		onDunking(player);
	}

	public void OnShootEnter(PlayerController player){
		onShooting (player);
	}

	#region EVENTS
	
	/// <summary>
	/// Every public event forwards add and remove to a private event field declared in the MODEL
	/// region, and the class raises those fields directly.
	/// </summary>
	public event System.Action<PlayerController> OnReadyForInbound//when a team scores and recovers the ball
	{
		add {
			onReadyForInbound+=value;
		}
		remove {
			onReadyForInbound-=value;
		}
	}

	public event System.Action<PlayerController> OnRebound//any rebound collected
	{
		add {
			onRebound+=value;
		}
		remove {
			onRebound-=value;
		}
	}

	public event System.Action<PlayerController> OnSteal//when ball owner is tackled
	{
		add {
			onSteal+=value;
		}
		remove {
			onSteal-=value;
		}
	}


	public event System.Action<PlayerController> OnBlock
	{
		add {
			onBlock+=value;
		}
		remove {
			onBlock-=value;
		}
	}
	
	public event System.Action<PlayerController> OnAttemptTwo//2pt basket attempt
	{
		add {
			onAttemptTwo+=value;
		}
		remove {
			onAttemptTwo-=value;
		}
	}

	public event System.Action<PlayerController> OnAttemptThree//3pt basket attempt
	{
		add {
			onAttemptThree+=value;
		}
		remove {
			onAttemptThree-=value;
		}
	}

	public event System.Action<PlayerController> OnScoreTwo//2pt basket score
	{
		add {
			onScoreTwo+=value;
		}
		remove {
			onScoreTwo-=value;
		}
	}

	public event System.Action<PlayerController> OnScoreThree//3pt basket score
	{
		add {
			onScoreThree+=value;
		}
		remove {
			onScoreThree-=value;
		}
	}

	public event System.Action<PlayerController> OnDunking
	{
		add {
			onDunking+=value;
		}
		remove {
			onDunking-=value;
		}
	}

	public event System.Action<PlayerController> OnShooting
	{
		add {
			onShooting+=value;
		}
		remove {
			onShooting-=value;
		}
	}
		
	public event System.Action<PlayerController> OnDunkSuccess//dunk score
	{
		add {
			onDunkSuccess+=value;
		}
		remove {
			onDunkSuccess-=value;
		}
	}

	public event System.Action<PlayerController> OnAssist//during counting on score
	{
		add {
			onAssist+=value;
		}
		remove {
			onAssist-=value;
		}
	}

	public event System.Action<PlayerController> OnTurnover
	{
		add {
			onTurnover+=value;
		}
		remove {
			onTurnover-=value;
		}
	}

	public event System.Action<PlayerController> OnJumpballTip
	{
		add {
			onJumpballTip+=value;
		}
		remove {
			onJumpballTip-=value;
		}
	}

	public event System.Action<PlayerController> OnShotMissed//shot missed
	{
		add {
			onShotMissed+=value;
		}
		remove {
			onShotMissed-=value;
		}
	}

	#endregion EVENTS
	
	#region ENUMS

	public enum PossessionID {
		NullPossessionID = 0,
		Home = 1,
		Away = -1
	}
	
	public enum StatusID{
		NullStateID = 0,
		LooseBall = 1,//rolling on ground
		DeadBall = 2,//sitting on ground
		Handled = 3,//possessed by a player
		Shot = 4,//shot towards basket
		Dunking = 5,
		Shooting = 6,
		Passed = 7,//passed to teammate
		Jumpball = 8,//up in the air at jumpball
		Inbound = 9,
		InboundReady = 10,
		MissedShot = 11,
		AlleyPassed = 12,
        Layup = 13,
	}

	#endregion ENUMS
	#region VIEW

	[HideInInspector] public Transform thisTransform;
	/// <summary>
	/// These three references are replaced by LoadBallObjectHolder whenever the ball surface
	/// changes.
	/// </summary>
	public GameObject ballMesh;
	public ParticleSystem lightningParticle;
	public ParticleSystem ballOrbParticle;

	ParticleSystem lightningParticleLegacy;
	ParticleSystem ballOrbParticleLegacy;

	#endregion VIEW

	#region MODEL

	/// <summary>
	/// Home is 1 and Away is -1, matching the sign convention used for courtBasketID and teamID.
	/// </summary>
	public PossessionID currentPossessionID;
	public StatusID currentStatusID;

	public Vector3 position{
		get{
			return thisTransform.position;
		}
		set{
			thisTransform.position = value;
		}
	}

	public Vector3 floorPosition{
		get{
			return ExtensionMethods.FloorPosition(thisTransform.position);
		}
	}

	[HideInInspector] public Vector3 targetPosition;
	[HideInInspector] public Vector3 originalPosition;
	/// <summary>
	/// Passed to ExtensionMethods.CLerp on each flight, and halved on each floor bounce until it
	/// drops to 0.1 or below. When negative during a pass, LateUpdate instead flies the ball
	/// through a midpoint on the floor.
	/// </summary>
	public float lob;//lobbing
	/// <summary>
	/// Lob to adopt on the next floor bounce after a flight ends. It is read once and then reset to
	/// zero.
	/// </summary>
	public float nextLob;
	/// <summary>
	/// Elapsed time in seconds along the current flight, counted up in LateUpdate until it reaches
	/// duration.
	/// </summary>
	public float duration, elapsed;

	public PlayerController ownerPlayer;
	/// <summary>
	/// courtBasketID of the last holder. Zero means no one has held the ball since PrepJumpBall, so
	/// Grabbed raises no rebound, steal or turnover.
	/// </summary>
	public int teamID;
	public bool willBasket;
	public bool isDunk;
	BasketController targetBasketController;
	/// <summary>
	/// Straight-line distance from the shot's start to its target, stored by Shot and compared
	/// again with GetThreePointRange when the shot lands.
	/// </summary>
	public float range;

    /// <summary>
    /// Counts down in LateUpdate. If still positive when a shot scores, the shooter's teammate gets
    /// OnAssist. Pass and AlleyPass set it and a steal clears it.
    /// </summary>
    public float timeRemainingForAssist = 0 ;
    private float timeDurationForAssist = 1.0f;
	public Vector3 jumpBallPosition = new Vector3(0, 1.174f, 0);

	//trick shots
	private bool isElectrified;

	private bool isBank;
	private Vector3 bankPosition;

	private bool isLucky;
	private Vector3 luckyPosition;

	private bool isBounce;
	private Vector3 bouncePosition;

	/// <summary>
	/// Set by Pass or AlleyPass. When true, the pass knocks back the receiver on arrival instead of
	/// being caught.
	/// </summary>
	bool willFumble;
	/// <summary>
	/// Player who tackled the owner. Grabbed credits OnSteal to this player and then clears it.
	/// </summary>
	PlayerController tappedPlayer;

	public GameObject dunkImage;
	public GameObject dunkImageEnemy;

	event System.Action<PlayerController> onReadyForInbound;
	event System.Action<PlayerController> onRebound;
	event System.Action<PlayerController> onSteal;
	event System.Action<PlayerController> onBlock;
	event System.Action<PlayerController> onAttemptTwo;
	event System.Action<PlayerController> onAttemptThree;
	event System.Action<PlayerController> onScoreTwo;
	event System.Action<PlayerController> onScoreThree;
	event System.Action<PlayerController> onDunking;
	event System.Action<PlayerController> onShooting;
	event System.Action<PlayerController> onDunkSuccess;
	event System.Action<PlayerController> onAssist;
	event System.Action<PlayerController> onTurnover;
	event System.Action<PlayerController> onJumpballTip;
	event System.Action<PlayerController> onShotMissed;

	public float ballRadius;

	public BSGameManager gameManager;

	#endregion MODEL
	#region LIFECYCLE

	void Awake ()
	{
		instance = this;
		// Same 0.174 as the height in jumpBallPosition. Resting and bouncing targets use this as
		// the ball's floor height.
		ballRadius = 0.174f;
		duration = 1.0f;
		thisTransform = transform;
		originalPosition = thisTransform.position;
		targetPosition = originalPosition;
		willBasket = false;
		rotationEulerAngle = Vector3.zero;
	}

	void Start ()
	{
	}

	/// <summary>
	/// Requires a BallObjectHolder in the given object's children, since its members are read
	/// without a null check.
	/// </summary>
	public void LoadBallObjectHolder(GameObject go){
		
		BallObjectHolder ballObjectHolder = go.GetComponentInChildren<BallObjectHolder>();
		ballMesh = ballObjectHolder.ballMesh;
		ballOrbParticle = ballObjectHolder.ballOrbParticle;
		lightningParticle = ballObjectHolder.lightningParticle;
	}

	public void ChangeBallSurface(GameObject ballSurfacePrefab){
		// Destroy is deferred to the end of the frame in Unity, so the old child 0 is still
		// present but already marked for removal when the new surface is parented. The new surface
		// is then reset to the ball's origin with unit scale.
		GameObject go = Instantiate(ballSurfacePrefab);

		if (transform.childCount > 0) {
			Destroy (transform.GetChild (0).gameObject);
		}

	
		go.transform.parent = transform;

		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.transform.rotation = Quaternion.identity;

		LoadBallObjectHolder (go);
	}


	#endregion LIFECYCLE

	#region UTIL

	/// <summary>
	/// Sets both flight endpoints to the same point, so any interpolation between them holds the
	/// ball still there. The transform itself is not moved.
	/// </summary>
	public void ChangePosition(Vector3 newPos)
	{
		originalPosition = newPos;
		targetPosition = newPos;
	}

	/// <summary>
	/// Clearing teamID and ownerPlayer makes the first Grabbed after the tip a neutral pickup that
	/// raises no team events.
	/// </summary>
	public void PrepJumpBall()//before players are teleported to their locations
	{
		teamID = 0;
		currentStatusID = BallController.StatusID.DeadBall;
		currentPossessionID = BallController.PossessionID.NullPossessionID;
		ownerPlayer = null;
		ChangePosition(jumpBallPosition);
	}

	/// <summary>
	/// Turning on hides the mesh and plays both particles. Turning off shows the mesh and only
	/// stops the particles, leaving their objects active.
	/// </summary>
	void BallLightning(bool electrified){
		
		if (electrified) {
			ballMesh.SetActive (false);

			lightningParticle.gameObject.SetActive (true);
			ballOrbParticle.gameObject.SetActive (true);

			lightningParticle.Play ();
			ballOrbParticle.Play ();
		} else {
			ballMesh.SetActive (true);

			lightningParticle.Stop ();
			ballOrbParticle.Stop ();
		}

	}


	/// <summary>
	/// Called every frame from LateUpdate. It syncs lightning visuals, the side-specific dunk image
	/// and the momentum indicators with the current owner. With no owner, all of them are turned
	/// off.
	/// </summary>
	public void UpdateNewElectrified(){

		if (ownerPlayer != null) {
			
			bool hasElectrifiedBall = ownerPlayer.HasElectrifiedBall ();

			if (isElectrified != hasElectrifiedBall) {
				isElectrified = hasElectrifiedBall;
				BallLightning (isElectrified);
			}

			if (ownerPlayer.isUserTeam) {
				dunkImage.SetActive (hasElectrifiedBall);
				dunkImageEnemy.SetActive (false);
            } else {
				dunkImageEnemy.SetActive (hasElectrifiedBall);
				dunkImage.SetActive (false);
            }

			if (ownerPlayer.CanUseElectrifiedDunk ()) {


                if (ownerPlayer.isUserTeam)
                {
                    ActivateMomentumIndicators(MomentumBarManager.PlayerMomentumIndicators, MomentumBarManager.MomentumPlayerSide);

                }
                else
                {
                    ActivateMomentumIndicators(MomentumBarManager.EnemyMomentumIndicators, MomentumBarManager.MomentumEnemySide);
                }

			} else {
				DeactivateMomentumIndicators (MomentumBarManager.PlayerMomentumIndicators);
				DeactivateMomentumIndicators (MomentumBarManager.EnemyMomentumIndicators);

			}

		} else {
			dunkImage.SetActive (false);
			dunkImageEnemy.SetActive (false);
			DeactivateMomentumIndicators (MomentumBarManager.PlayerMomentumIndicators);
			DeactivateMomentumIndicators (MomentumBarManager.EnemyMomentumIndicators);
		}


	}

    /// <summary>
    /// Needs at least ten indicators. Index 9 lights in the back court, 8 down to 5 light for
    /// three-point-lane momentum bands (0,30], (30,40], (40,50], (50,60], and 4 down to 0 light for
    /// mid or close range bands (0,20] through (50,60]. For example, momentum 45 in MidRange lights
    /// index 1 only, and momentum 0 or above 60 lights none.
    /// </summary>
    private void ActivateMomentumIndicators(GameObject[] momentumIndicators, float momentum)
    {
        momentumIndicators[9].SetActive(ownerPlayer.playerArea == PlayerArea.BackCourt);

        momentumIndicators[8].SetActive(ownerPlayer.playerArea == PlayerArea.ThreePointLane && momentum <= 30 && momentum > 0);

        momentumIndicators[7].SetActive(ownerPlayer.playerArea == PlayerArea.ThreePointLane && momentum <= 40 && momentum > 30);

        momentumIndicators[6].SetActive(ownerPlayer.playerArea == PlayerArea.ThreePointLane && momentum <= 50 && momentum > 40);

        momentumIndicators[5].SetActive(ownerPlayer.playerArea == PlayerArea.ThreePointLane && momentum <= 60 && momentum > 50);

        momentumIndicators[4].SetActive((ownerPlayer.playerArea == PlayerArea.MidRange || ownerPlayer.playerArea == PlayerArea.CloseRange) && momentum <= 20 && momentum > 0);

        momentumIndicators[3].SetActive((ownerPlayer.playerArea == PlayerArea.MidRange || ownerPlayer.playerArea == PlayerArea.CloseRange) && momentum <= 30 && momentum > 20);

        momentumIndicators[2].SetActive((ownerPlayer.playerArea == PlayerArea.MidRange || ownerPlayer.playerArea == PlayerArea.CloseRange) && momentum <= 40 && momentum > 30);

        momentumIndicators[1].SetActive((ownerPlayer.playerArea == PlayerArea.MidRange || ownerPlayer.playerArea == PlayerArea.CloseRange) && momentum <= 50 && momentum > 40);

        momentumIndicators[0].SetActive((ownerPlayer.playerArea == PlayerArea.MidRange || ownerPlayer.playerArea == PlayerArea.CloseRange) && momentum <= 60 && momentum > 50);
    }



    private void DeactivateMomentumIndicators(GameObject[] momentumIndicators)
    {
        for (int i = 0; i < momentumIndicators.Length; i++)
        {
            momentumIndicators[i].SetActive(false);
        }
    }

	void LateUpdate(){
		// Spin runs every frame, so rotationEulerAngle is applied in degrees per frame rather than
		// per second.
		thisTransform.Rotate (rotationEulerAngle, Space.World);

		//check if ball is electrified
        UpdateNewElectrified();
	
		float dt = Time.deltaTime;
		if(timeRemainingForAssist > 0)
		{
			timeRemainingForAssist -= dt;
		}
		// Fallback position for the flight branches. The holding branches overwrite the transform
		// directly instead.
		Vector3 newPos = originalPosition;
		// While held, the ball is snapped to the owner's hand, and both flight endpoints are
		// pinned there so a later flight starts from the hand.
		if (currentStatusID == BallController.StatusID.Handled || currentStatusID == BallController.StatusID.Shooting || currentStatusID == BallController.StatusID.Layup ) {
			if(ownerPlayer != null)
			{
				thisTransform.position = ownerPlayer.handPosition;
			}
			originalPosition = thisTransform.position;
			ChangePosition(thisTransform.position);
		} else if (currentStatusID == BallController.StatusID.Dunking) {
			// Unlike the branch above, this one reads ownerPlayer without a null check, so Dunking
			// is only entered with an owner set.
			thisTransform.position = ownerPlayer.handPosition;
			originalPosition = thisTransform.position;
			ChangePosition(thisTransform.position);
		}
		else if(currentStatusID == BallController.StatusID.Passed || currentStatusID == BallController.StatusID.AlleyPassed){
			if(elapsed < duration){
				elapsed += dt;
				Vector3 offsetY = Vector3.zero;
				Vector3 aim = targetPosition;

				// A fumbling pass blends from the stored target toward a point 2 units above the
				// receiver's body rather than the hand.
				if(willFumble){
					offsetY += Vector3.up * 2f;
					aim = Vector3.Lerp(targetPosition,ownerPlayer.teammatePlayer.transform.position + offsetY,elapsed/duration);

				}else if(ownerPlayer.teammatePlayer.fsmAction.CurrentStateID == (int)PlayerController.ActionStateID.Layup){
					// The raised aim starts 3 units above the hand and sinks to the hand as the
					// pass completes. At halfway it is 1.5 units up.
					offsetY += Vector3.up * (1 - (elapsed / duration)) * 3;

					aim = Vector3.Lerp(targetPosition,ownerPlayer.teammatePlayer.handPosition + offsetY, elapsed/duration);

				}else{
					aim = ownerPlayer.teammatePlayer.handPosition + offsetY;
				}

					if(lob >= 0){
						newPos = ExtensionMethods.CLerp(originalPosition, aim, lob, elapsed/duration);
					}else{
						//curve 1/2 distance of lob half way through
						Vector3 mid = originalPosition + (aim-originalPosition)*0.5f;//run
						mid.y = ballRadius;
						
						// Example: at elapsed/duration 0.75 the second leg is used, ratio becomes
						// (0.75-0.5)*2 = 0.5, and the ball is halfway from the floor midpoint to
						// the aim.
						float ratio = elapsed/duration;
						if(ratio < 0.5f){
							ratio*=2;
							
							newPos = Vector3.Lerp(originalPosition, mid, ratio);
						}else{
							ratio-=0.5f;
							ratio*=2;
							
							newPos = Vector3.Lerp(mid, aim, ratio);
						}
					}
				
				thisTransform.position = newPos;
			}else{
			
				elapsed = 0;

				if(willFumble){
					// A regular pass fumble knocks the receiver back with no direction for 0.25 s.
					// An alley-oop fumble pushes him along the floor from passer to receiver for 1
					// s.
					float knockbackDuration = 0.25f;
					Vector3 fumbleDirection = Vector3.zero;

					if(currentStatusID == BallController.StatusID.AlleyPassed){
						fumbleDirection = ownerPlayer.teammatePlayer.transform.position.FloorPosition() - ownerPlayer.transform.position.FloorPosition();
						fumbleDirection.Normalize();
						knockbackDuration = 1;
					}


					ownerPlayer.teammatePlayer.moveDirection = fumbleDirection;
					ownerPlayer.teammatePlayer.knockback = knockbackDuration;
					ownerPlayer.teammatePlayer.ChangeActionState(PlayerController.ActionStateID.Knockback);
					Fumble();
					return;
				}else{
					// Grabbed leaves an AlleyPassed status untouched, so the status is switched to
					// Dunking here once the receiver owns the ball. Otherwise the passer goes back
					// to his main action state.
					Grabbed(ownerPlayer.teammatePlayer);
					if(currentStatusID == BallController.StatusID.AlleyPassed){
						currentStatusID = BallController.StatusID.Dunking;
					}else{
						ownerPlayer.ChangeActionState(ownerPlayer.mainActionStatedID);
					}

				}
			}
		}else{//free moving ball
			if(elapsed < duration){
				elapsed += dt;

				if(currentStatusID == BallController.StatusID.Jumpball){
					// The jump ball becomes loose halfway through its flight, so it can be tipped
					// or grabbed from then on.
					if(GetElapsedDurationPercent () >= 0.5f){
						currentStatusID = BallController.StatusID.LooseBall;//other swaps to be dunking if person jumped
					}	
					
				}

				if(isBank && currentStatusID == BallController.StatusID.Shot)
				{
					// For a bank shot, Shot added 0.15 s to duration, so the first leg to the
					// backboard point keeps the original time. The last 0.15 s runs from there to
					// the basket with a lob of 0.
					float subDuration = duration - 0.15f;
					if(elapsed < subDuration){
						newPos = ExtensionMethods.CLerp(originalPosition, bankPosition, lob, elapsed/subDuration);
					}else{
						newPos = ExtensionMethods.CLerp(bankPosition, targetPosition, 0, (elapsed - subDuration) / 0.15f);
					}

				}else if(isLucky && currentStatusID == BallController.StatusID.Shot)
				{
					// Lucky and bounce shots follow the same pattern with a 0.60 s tail. Example:
					// duration 1 becomes 1.6, the rim point is reached at 1.0 s, and the tail
					// finishes at 1.6 s with a lob of 0.5.
					float subDuration = duration - 0.60f;
					if(elapsed < subDuration){
						newPos = ExtensionMethods.CLerp(originalPosition, luckyPosition, lob, elapsed/subDuration);
					}else{
						newPos = ExtensionMethods.CLerp(luckyPosition, targetPosition, 0.5f, (elapsed - subDuration)/0.60f);
					}

				}else if(isBounce && currentStatusID == BallController.StatusID.Shot)
				{
					float subDuration = duration - 0.60f;
					if(elapsed < subDuration){
						newPos = ExtensionMethods.CLerp(originalPosition, bouncePosition, lob, elapsed/subDuration);
					}else{
						newPos = ExtensionMethods.CLerp(bouncePosition, targetPosition, 0.5f, (elapsed - subDuration)/0.60f);
					}

				}else{
					newPos = ExtensionMethods.CLerp(originalPosition, targetPosition, lob, elapsed/duration);
				}
				// The clamp runs on every free-moving frame, including shots. It is not applied to
				// held balls or passes.
				newPos = CheckBounds(newPos);

				thisTransform.position = newPos;
			}else if(currentStatusID == BallController.StatusID.Shot){
			
				if(willBasket){

					ownerPlayer.statsTracker.AddShotLocation(originalPosition, true);

					if(timeRemainingForAssist > 0)
					{
						// Assist credit only needs the timer from the last Pass or AlleyPass to
						// still be running when the shot lands.
						onAssist(ownerPlayer.teammatePlayer);
					}

					// GetThreePointRange reads originalPosition, which still holds the shot's
					// release point here because it is overwritten only below.
					if(range >= GetThreePointRange()){
						onScoreThree(ownerPlayer);

					}else{
						if(isDunk)
						{
                            gameManager.DunkSuccess();
                            onDunkSuccess(ownerPlayer);
						}else{
							onScoreTwo(ownerPlayer);
						}
					}

					BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Crowd_cheer);
					willBasket = false;

					currentStatusID = BallController.StatusID.DeadBall;
					originalPosition = thisTransform.position;

					
					Vector3 offset = new Vector3();
					// After a score, the ball drops near the basket. The x shift of 0 to 1 takes
					// its sign from teamID, and the z shift of up to 1 goes either way at random.
					offset.x = Random.value * 1 * teamID;
					offset.z = Random.value * 1;

					if(Random.value > 0.5f)
					{
						offset.z *= -1;
					}
						
					targetPosition.x = targetPosition.x + offset.x;
					targetPosition.z = targetPosition.z + offset.z;
					
					targetPosition.y = ballRadius;
					elapsed = 0;
					
					// Dunks drop fast and flat, then bounce with a lob of 4. Regular makes fall
					// over 0.75 s and then bounce with a lob of 2.
					if(isDunk)
					{
						duration = 0.25f;
						lob = 0;
						nextLob = 4;
						
						targetPosition.x += teamID * 0.5f;
					}else{
						duration = 0.75f;
						lob = 0.25f;
						nextLob = 2;
					}

					if(!isDunk){
						targetBasketController.Shoot ();
					}else{
						targetBasketController.Dunked ();
					}

					if(BSDebugger.debugSetings.isBeckMode)
					{
						currentStatusID = BallController.StatusID.LooseBall;
                    }else{
						// The side opposite the scorer's basket ID becomes teamID before
						// OnReadyForInbound fires, so subscribers see the inbounding side already
						// set.
						teamID = -ownerPlayer.courtBasketID;//player who scored will now inbound
						onReadyForInbound(ownerPlayer);
                    }

				}else{
					ownerPlayer.statsTracker.AddShotLocation(originalPosition, false);
                	onShotMissed(ownerPlayer);
						currentStatusID = BallController.StatusID.LooseBall;
						originalPosition = thisTransform.position;
						
						Vector3 targetOffset = new Vector3();
						// The miss lands 1 to 2.5 units from the rim in a random direction. Its x
						// part is always pushed toward the -teamID side, and it bounces with a lob
						// of 1.25 to 1.75.
						Vector2 newOffset = Random.insideUnitCircle.normalized;
						newOffset *= Random.value * 1.5f + 1;
						targetOffset.x = Mathf.Abs(newOffset.x) * -teamID;
						targetOffset.z = newOffset.y;
						
						lob = Random.value * 0.5f + 1.25f;
						rotationEulerAngle.y = Random.value * 10 - 5;
						rotationEulerAngle *= 0.25f;
						
						targetPosition.x = targetPosition.x + targetOffset.x;
						targetPosition.z = targetPosition.z + targetOffset.z;
						// Clearing the owner while teamID stays set makes the next Grabbed raise
						// OnRebound.
						ownerPlayer = null;
						
						targetPosition.y = ballRadius;
						elapsed = 0;
						duration = 1;

						targetBasketController.Missed ();

				}

			}else{
				// End of a free flight with no shot to resolve, which is a floor bounce. Example:
				// with nextLob 2, lob goes 2→1, then 0.5, 0.25, 0.125, 0.0625, and then 0, where
				// the ball stops bouncing and spinning.
				if(nextLob > 0){
					lob = nextLob;
					nextLob = 0;
				}
				if(lob > 0.1f){
					lob *= 0.5f;
					if(BSSoundManager.instance != null){
						// The dribble sound volume follows the halved lob, so each bounce sounds
						// quieter.
						BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_dribble, lob);
					}
					rotationEulerAngle *= 0.25f;
				}else{
					lob = 0;
					rotationEulerAngle = Vector3.zero;
				}
				
				// Each bounce keeps going in the previous flight's horizontal direction at 0.75 of
				// its length, so a rolling ball slows geometrically.
				Vector3 compassDirection = targetPosition - originalPosition;
				
				originalPosition = thisTransform.position;
				targetPosition.x = originalPosition.x + compassDirection.x*0.75f;
				targetPosition.z = originalPosition.z + compassDirection.z*0.75f;
				
				elapsed = 0;
				duration = 1;
			}

		}
	}

	Vector3 rotationEulerAngle;

	/// <summary>
	/// Sets a per-frame rotation around the horizontal axis perpendicular to travel. Backspin
	/// reverses the travel direction. The magnitude lands between 0.8 and 1.0 times speed, and
	/// speed 0 or a flight with no horizontal travel leaves no spin.
	/// </summary>
	void Spin(bool backSpin = false, float speed = 20){
		speed *= 1;

		Vector3 currentPos;
		Vector3 nextPos;
		if(backSpin){
			currentPos = targetPosition;
			nextPos = originalPosition;
		}else{
			currentPos = originalPosition;
			nextPos = targetPosition;
		}

		rotationEulerAngle.z = currentPos.x - nextPos.x;
		rotationEulerAngle.y = 0;
		rotationEulerAngle.x = nextPos.z - currentPos.z;
		rotationEulerAngle.Normalize();

		
		rotationEulerAngle = rotationEulerAngle * speed * 0.8f + (Random.value * rotationEulerAngle * speed * 0.2f);
	}
	#endregion UTIL

	#region JUMPBALL

	/// <summary>
	/// The ball rises and falls back to its own position over 2 seconds with a lob of 3. LateUpdate
	/// turns it into a LooseBall at the halfway mark.
	/// </summary>
	public void Jumpball(){
		originalPosition = thisTransform.position;
		targetPosition = originalPosition;
		currentStatusID = BallController.StatusID.Jumpball;
		duration = 2;
		lob = 3;
		elapsed = 0;

		rotationEulerAngle = new Vector3(Random.value * 2, Random.value * 0.25f, Random.value * 0.25f);
	}

	#endregion JUMPBALL
	
	#region PASSING
	
	/// <summary>
	/// DeadBall, Inbound and Shot may travel 1 unit past the court bounds. Other statuses are held
	/// exactly inside them. Example: an x of bounds+3 is clamped to bounds+1 for a Shot and to
	/// bounds for a LooseBall.
	/// </summary>
	private Vector3 CheckBounds(Vector3 nextPosition)
	{
		int threshold = 0;
		if(currentStatusID == BallController.StatusID.DeadBall || currentStatusID ==BallController.StatusID.Inbound || currentStatusID == BallController.StatusID.Shot)
		{
			threshold = 1;
		}else{
			threshold = 0;
		}
		if(nextPosition.x > BSGameplaySettings.COURT_BOUNDS_X + threshold)
		{
			nextPosition.x = BSGameplaySettings.COURT_BOUNDS_X + threshold;
		}else if(nextPosition.x < -BSGameplaySettings.COURT_BOUNDS_X - threshold)
		{
			nextPosition.x = -BSGameplaySettings.COURT_BOUNDS_X - threshold;
		}
		
		if(nextPosition.z > BSGameplaySettings.COURT_BOUNDS_Z + threshold)
		{
			nextPosition.z = BSGameplaySettings.COURT_BOUNDS_Z + threshold;
		}else if(nextPosition.z < -BSGameplaySettings.COURT_BOUNDS_Z - threshold)
		{
			nextPosition.z = -BSGameplaySettings.COURT_BOUNDS_Z - threshold;
		}

		return nextPosition;
	}

	public void InterceptedPass(PlayerController player, PlayerController opponent, float _lob = 0){

		player.animatorController.hasBall = false;
		player.animatorController.isBallHandle = false;
		
		Vector3 newTargetPosition = opponent.thisTransform.position + Vector3.up;
		
		// The flight aims at ownerPlayer.teammatePlayer, so the owner is picked through the
		// opponent's teammate; the passer's turnover is raised here, as Grabbed won't see him.
		ownerPlayer = opponent.teammatePlayer;
		onTurnover(player);
		
		originalPosition = thisTransform.position;
		targetPosition = newTargetPosition;
		
		currentStatusID = BallController.StatusID.Passed;

		// Takes 0.06 s per unit of distance, so an interception 10 units away arrives in 0.6 s.
		duration = Vector3.Distance(originalPosition, targetPosition) * 0.06f;
        player.statsTracker.passFailed++;
		lob = _lob;
		elapsed = 0;
	}
	
	/// <summary>
	/// Ignored while the ball is being inbounded. The pass aims 1 unit above the teammate's body,
	/// though LateUpdate retargets the flight to his hand each frame.
	/// </summary>
	public void Pass(PlayerController player, float _lob = 0.5f, float durationMultiplier = 1, bool _willFumble = false){
		if(currentStatusID == BallController.StatusID.Inbound){
			return;
		}
		willFumble = _willFumble;
		player.animatorController.hasBall = false;
		player.animatorController.isBallHandle = false;
		
		Vector3 newTargetPosition = player.teammatePlayer.thisTransform.position + Vector3.up;
		
		originalPosition = thisTransform.position;
		targetPosition = newTargetPosition;
		
		currentStatusID = BallController.StatusID.Passed;


        float distance = Vector3.Distance(originalPosition, targetPosition);
		// Example: a 10-unit pass with multiplier 1 lasts 0.6 s. The assist window then becomes 1
		// + 0.6 + 1 = 2.6 s.
		duration = distance * 0.06f * durationMultiplier;

        timeRemainingForAssist = timeDurationForAssist + duration + 1.0f;


        player.statsTracker.passSuccess++;
		lob = _lob;
		elapsed = 0;

		this.Spin (false, 20);
	}

    public void AlleyPass(PlayerController player, bool _willFumble = false){

		if(currentStatusID == BallController.StatusID.Inbound){
			return;
		}
		willFumble = _willFumble;
		player.animatorController.hasBall = false;
		player.animatorController.isBallHandle = false;

		// Aims at the horizontal midpoint between the basket and the receiver, 1 unit above the
		// rim. Arrival turns the status into Dunking.
		Vector3 newTargetPosition = player.basketController.fixedBasketPosition - (player.basketController.fixedBasketPosition - player.teammatePlayer.thisTransform.position)*0.5f;
		newTargetPosition.y = player.basketController.fixedBasketPosition.y + 1;
		
		originalPosition = thisTransform.position;
		targetPosition = newTargetPosition;
		
		currentStatusID = BallController.StatusID.AlleyPassed;

		duration = 0.5f;

        timeRemainingForAssist = timeDurationForAssist + duration + 1.0f;

        player.statsTracker.passSuccess++;
		lob = 0.25f;
		elapsed = 0;

		this.Spin (false, 20);
	}

	/// <summary>
	/// Depends on originalPosition and teamID, so it must be read while those still describe the
	/// shot's release. Example: with teamID 1 and x 6, the line distance is 6, giving 6.5 -
	/// (4/8)*2.5 = 5.25. Anything under 2 gives 6.5, and 10 gives 4. The value keeps falling past
	/// 10 because nothing clamps it.
	/// </summary>
	public float GetThreePointRange(){
		float midLineDistance = originalPosition.x * teamID;

		float cornerMinDistance = 6.5f;

		float midMaxDistance = 4f;

		float distance = 0;
		//+- offset distance from mid line
		//sets max length away from hoop qualify for 3 points
		if(midLineDistance < 2){
			distance = cornerMinDistance;
		}else{
			float subDistance = midLineDistance - 2;
            distance = cornerMinDistance - subDistance/8f*(cornerMinDistance - midMaxDistance);
		}

		return distance;
	}
	
	public void Shot(PlayerController player, float _lob = 1.5f, float _duration = 1, bool _willBasket = true, bool _isDunk = false)
	{
		willBasket = _willBasket;
		isDunk = _isDunk;
		// Must be set before anything below reads the basket. LateUpdate later calls Shoot, Dunked
		// or Missed on this same controller.
		targetBasketController = player.basketController;
		originalPosition = thisTransform.position;

		if (isDunk) {
			BSDebugger.Log ("Dunk!");
		}else if(player.IsElectrified() && willBasket) {
			gameManager.cameraFollow.ChangeFocus(SimpleCameraFollow.FocusType.Shoot, 3f, player);
		}
		
		targetPosition = targetBasketController.basketTransform.position;
		
		// Missing shots aim at a random horizontal direction one ball radius from the hoop center,
		// raised one ball radius.
		if(!willBasket){
			
			//random point on the rim, one ball radius away from the hoop center
			Vector3 targetOffset = Random.insideUnitSphere * 0.3f;
			targetOffset.y = 0;
			targetOffset = targetOffset.normalized * ballRadius;
			targetOffset.y = ballRadius;
			targetPosition += targetOffset;
		}
		

		
		range = Vector3.Distance (originalPosition, targetPosition);

		BSDebugger.Log ("RANGE " + range);
		
		if(range >= GetThreePointRange()){

			// The shot counts as too far when the shooter stands on the half of the court away
			// from his target ring, judged by the sign of his x and the ring's object name.
			bool isTooFar = false;
			if(player.basketController.name == "RightRing"){
				if (player.transform.position.x <= 0) {
					isTooFar = true;
				}
			}else if(player.basketController.name == "LeftRing"){
				if (player.transform.position.x >= 0) {
					isTooFar = true;
				}
			}

			if(isTooFar){
				BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_toofar);
			}else{
				BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_3pts_attempt);
			}

			onAttemptThree(player);
		}else if(!isDunk){
            // The status is still the pre-shot value here, since Shot is assigned only below. That
            // is how a layup is told apart.
            if(currentStatusID == BallController.StatusID.Layup)
            {
                MasterAudio.PlaySound("layupshot");
            }else{
			    BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_2pts_attempt);
            }
			onAttemptTwo(player);
		}

		currentStatusID = BallController.StatusID.Shot;
		duration = _duration;
		lob = _lob;
		elapsed = 0;

		isBank = false;
		isLucky = false;
		isBounce = false;

		if(!player.IsElectrified())
		{
			// Scales from -1 to 1 with how directly along the court's x axis the shot heads toward
			// the basket. Multiplying by courtBasketID makes it positive when shooting toward
			// one's own target basket.
			float angleDot = player.courtBasketID * Vector3.Dot(Vector3.right, (targetPosition.FloorPosition() - originalPosition.FloorPosition()).normalized);

			// Non-electrified, non-dunk shots that are fairly straight and within 5.5 units have a
			// 75% first chance at a bank. The second roll favors off-angle or close shots.
			if(!isDunk && angleDot > 0.2f && range < 5.5f && UnityEngine.Random.value > 0.25f)
			{
				if(UnityEngine.Random.value > angleDot || UnityEngine.Random.value * 5.5f > range)
				{
					isBank = true;
					bankPosition = player.basketController.fixedBasketPosition;
					bankPosition.x += player.courtBasketID * ballRadius * 1.5f;
					bankPosition.y += ballRadius*3f;

					// The bank point sits 1.5 radii toward the basket side and 3 radii up. It is
					// shifted in z by (1 - angleDot) using GetPosNeg of the shooter's z, so a
					// straighter shot banks closer to the basket's z.
					float factor = 1f - angleDot;
					
					bankPosition.z = targetPosition.z;
					bankPosition.z += factor * originalPosition.z.GetPosNeg();
					
					lob -= 0.15f;
					duration += 0.15f;
				}
			}

			if(!isBank)
			{
				// When no bank was chosen, a made shot has a 25% chance to rattle off a rim point
				// and a missed shot a 25% chance to bounce off one. Each adds 0.60 s for
				// LateUpdate's second leg.
				if(!isDunk && willBasket && UnityEngine.Random.value > 0.75f)
				{
					isLucky = true;
					luckyPosition = targetPosition;
					luckyPosition = UnityEngine.Random.insideUnitSphere * 0.3f;
					luckyPosition.y = 0;
					luckyPosition = luckyPosition.normalized * ballRadius;
					luckyPosition.y = ballRadius;
					luckyPosition += targetPosition;

					duration += 0.60f;
				}else if(!willBasket && UnityEngine.Random.value > 0.75f)
				{
					isBounce = true;
					bouncePosition = player.basketController.fixedBasketPosition;
					bouncePosition = UnityEngine.Random.insideUnitSphere * 0.3f;
					bouncePosition.y = 0;
					bouncePosition = bouncePosition.normalized * ballRadius;
					bouncePosition.y = ballRadius;
					bouncePosition += player.basketController.fixedBasketPosition;
					
					duration += 0.60f;
				}
			}

		}
		this.Spin (true, 20);
	}
	
	/// <summary>
	/// OnBlock fires before the flight is changed. The ball then drops to the given point's floor
	/// height as a loose ball, with a fast random sideways spin.
	/// </summary>
	public void Blocked(PlayerController blockerPlayer, Vector3 newTargetPosition, float _lob = 1.5f, float _duration = 1){
		onBlock(blockerPlayer);
		willBasket = false;
		originalPosition = thisTransform.position;
		targetPosition = newTargetPosition;

		currentStatusID = BallController.StatusID.LooseBall;

		duration = _duration;
		lob = _lob;
		elapsed = 0;

		targetPosition.y = ballRadius;
		rotationEulerAngle.y = Random.value * 10 + 10;
	}
	
	/// <summary>
	/// Stores the tackler so the next Grabbed by the other team can credit him with OnSteal.
	/// ownerPlayer stays set and is read here, so an owner must exist.
	/// </summary>
	public void Stolen(PlayerController player)
	{
		tappedPlayer = player;
		
		ownerPlayer.animatorController.hasBall = false;
		ownerPlayer.animatorController.isBallHandle = false;

		Fumble();
	}

	/// <summary>
	/// Sends the ball loose 2 to 5 units from its current point in a random horizontal direction.
	/// It flies for 1 s with a lob between 1 and 1.5.
	/// </summary>
	void Fumble(){
		willFumble = false;
		originalPosition = thisTransform.position;
		Vector3 t = new Vector3(-1 + Random.value * 2, 0, -1 + Random.value * 2);
		t = t.normalized * (2 + Random.value * 3);
		t = originalPosition + t;
		targetPosition = t;
		
		currentStatusID = BallController.StatusID.LooseBall;
		
		duration = 1;
		lob = 1 + Random.value * 0.5f;
		elapsed = 0;

		targetPosition.y = ballRadius;
		rotationEulerAngle.y = Random.value * 10 + 10;
	}
	
	/// <summary>
	/// Grabbed must run first so Pass sees a handled ball. The tip is then a pass to the teammate
	/// at lob 1 and double duration, for example 1.2 s over 10 units.
	/// </summary>
	public void JumpTip(PlayerController player)
	{
		onJumpballTip(player);
		
		Grabbed(player);
		Pass(player, 1, 2, false);
		
		player.teammatePlayer.animatorController.hasBall = true;
		
		this.Spin(false, 10);
	}
	
	/// <summary>
	/// Returns false and changes nothing during an inbound unless forced. With a side already set,
	/// it raises OnRebound for an ownerless ball. When the grabber is on the other side, it raises
	/// OnSteal for any tackler, clears the assist timer and raises OnTurnover on the previous
	/// owner.
	/// </summary>
	public bool Grabbed(PlayerController player, bool force = false)
	{
		if(!force && currentStatusID == BallController.StatusID.Inbound){
			return false;
		}

		if(teamID != 0){
			if(ownerPlayer == null)
			{
				onRebound(player);
			}else if(player.courtBasketID != teamID )
			{
				if(tappedPlayer != null)
				{
					onSteal(tappedPlayer);
					tappedPlayer = null;
				}
				timeRemainingForAssist = 0.0f;
				// The turnover goes to the previous owner, before ownerPlayer is replaced below,
				// unless he is on the grabbing team (an intercepted pass, raised at the throw).
				if(ownerPlayer.courtBasketID == teamID){
					onTurnover(ownerPlayer);
				}
			}
		}
		
		if(tappedPlayer != null)
		{
			tappedPlayer = null;
		}
		
		ownerPlayer = player;
		
		if(currentStatusID != BallController.StatusID.AlleyPassed){
			currentStatusID = BallController.StatusID.Handled;
		}
		
		teamID = player.courtBasketID;
		player.canDribble = true;
		player.animatorController.hasBall = true;
		
		player.animatorController.isBallHandle = false;

		BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_squeak, 0.5f);

		// Speed 0 makes Spin produce zero rotation, so a caught ball stops spinning.
		this.Spin(true, 0);
		return true;
	}
	
	#endregion PASSING

	#region PARAMETERS
	/// <summary>
	/// Fraction of the current flight already covered. For example, elapsed 1 over duration 2 gives
	/// 0.5, the value at which a jump ball becomes loose.
	/// </summary>
	public float GetElapsedDurationPercent(){
		return (elapsed/duration);
	}
	#endregion PARAMETERS

}
