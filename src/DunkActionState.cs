/*
 * Animates a dunk as a timed sequence driven by Act. First comes a launch arc from the start point
 * up to a slam point near the basket, then a 0.25 s slam down to the rim, then a hang phase that
 * follows the animator's axisY before the player drops to the floor. On entry the ball is marked
 * Dunking, and the slam point is set on the floor line from the basket toward the player, farther
 * out for longer run-ups. Releasing the action button before the 0.2 s launch can turn the dunk
 * into a pump fake. If the ball is still Dunking when the slam ends, it is scored through Shot,
 * and an electrified dunker knocks back the other three players.
 */
using System;
using InControl;
using UnityEngine;

public class DunkActionState : FSMState
{
	public PlayerController player;

	private float duration;

	private float elapsed;

	private bool isSlammed;

	private bool isHanged;

	private AnimationCurve curve;

	private bool willSelfPass;

	public Vector3 originalPosition;

	private Vector3 targetPosition;

	private Vector3 slamPosition;

	private float jumpHeight;

	private bool isStarted;

	private InputDevice inputDevice;

	public DunkActionState(int id) : base(id)
	{
		// Builds a three-key curve through (0, 0), (0.9, 0.6) and (1, 1), with the middle key's
		// tangents smoothed.
		this.curve = new AnimationCurve();
		this.curve.AddKey(0f, 0f);
		this.curve.AddKey(0.9f, 0.6f);
		this.curve.AddKey(1f, 1f);
		this.curve.SmoothTangents(1, 2f);
	}

	public override void DoBeforeEntering()
	{
		float dunkScale = 1f;
		this.elapsed = 0f;
		// With dunkScale at 1 the dunk lasts 1.25 s; the last 0.25 s is the slam.
		this.duration = 1f + 0.25f * dunkScale;
		this.isStarted = false;
		// dunkScale is fixed at 1 here, so the height is the normal dunk height and the duration
		// is 1.25 s.
		this.jumpHeight = BSGameplaySettings.normal_dunk_height * dunkScale;
		this.player.animatorController.LaunchDunk();
		this.player.ball.currentStatusID = BallController.StatusID.Dunking;
		Vector3 fixedBasketPosition = this.player.basketController.fixedBasketPosition;
		this.originalPosition = this.player.thisTransform.position;
		this.targetPosition = fixedBasketPosition;
		// The basket position is dropped to floor height; before the hang, Act overwrites
		// targetPosition every frame.
		this.targetPosition.y = 0f;
		this.isSlammed = false;
		this.isHanged = false;
		this.willSelfPass = false;
		// Seeds the ball's hand position so it has a value before Act first writes
		// dunkBallPosition.
		this.player.dunkBallPosition = this.player.handPosition;
		this.player.thisTransform.rotation = this.player.thisTransform.position.LookRotationY(fixedBasketPosition);
		float dunkDistance = Vector3.Distance(this.targetPosition.FloorPosition(), this.originalPosition.FloorPosition());
		// The slam point lies 1 + 0.1 × run-up distance from the basket, toward the start. For
		// example, a 10-unit run-up puts it 2 units out.
		this.slamPosition = this.targetPosition + (this.originalPosition.FloorPosition() - this.targetPosition).normalized * (1f + dunkDistance * 0.1f);
		BSDebugger.Log("DUNKING!");
		BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_squeak, 0.5f, false);
		this.player.UpdateFaceMode(FaceSwapper.FaceMode.expression1);
	}

	public override void DoBeforeLeaving()
	{
		// The reset runs on every exit, including the early pump-fake exit.
		this.player.animatorController.ResetDunk();
	}

	public override void Act(float deltaTime)
	{
		Vector3 position = this.player.thisTransform.position;
		Vector3 aimPosition = this.player.basketController.basketTransform.position;
		Vector3 handPosition = this.player.handPosition;
		if (!this.isHanged)
		{
			// The hand offset is subtracted in proportion to progress, so at progress 1 the body
			// target sits where the hand, not the body, meets the basket.
			Vector3 handOffset = this.player.handPosition - this.player.thisTransform.position;
			aimPosition -= handOffset * (this.elapsed / this.duration);
			this.targetPosition = aimPosition;
		}
		else
		{
			// During the hang the full hand offset is subtracted, and the result becomes the start
			// point of the hang interpolation.
			Vector3 handOffset = this.player.handPosition - this.player.thisTransform.position;
			aimPosition -= handOffset;
			this.originalPosition = aimPosition;
		}
		// The slam begins once 0.25 s or less remain; with a duration of 1.25 this happens at
		// elapsed 1.0.
		if (!this.isSlammed && this.duration - this.elapsed <= 0.25f)
		{
			this.isSlammed = true;
			this.player.animatorController.SlamDunk();
		}
		if (this.elapsed < this.duration)
		{
			this.elapsed += deltaTime;
			float progress = this.elapsed / this.duration;
			// Clamped because elapsed is increased first and can overshoot duration on the last
			// frame.
			progress = ((progress <= 1f) ? progress : 1f);
			if (!this.isHanged)
			{
				this.inputDevice = InputManager.ActiveDevice;
				// At 0.2 s the launch fires once: the fly sound plays, the commentator line plays
				// only if this player owns the ball, and the ball is passed to OnDunkEnter.
				if (!this.isStarted && this.elapsed >= 0.2f)
				{
					this.isStarted = true;
					BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_fly, 1f, false);
					if (this.player.ball.ownerPlayer == this.player)
					{
						BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_dunk_launch, 1f, false);
					}
					this.player.ball.OnDunkEnter(this.player);
					this.player.animatorController.isBallHandle = false;
				}
				// A pump fake needs all of the following: a release before launch, Control as the
				// main state, no electrified dunk available, and no electrified player. The start
				// position is restored and Act returns immediately, so nothing else runs this
				// frame.
				if ((Input.GetKeyUp(KeyCode.J) || this.inputDevice.Action1.WasReleased) && !this.isStarted && this.player.mainActionStatedID == PlayerController.ActionStateID.Control && !this.player.CanUseElectrifiedDunk() && !this.player.IsElectrified())
				{
					this.player.ChangeActionState(PlayerController.ActionStateID.PumpFake);
					this.player.thisTransform.position = this.originalPosition;
					return;
				}
				// When self-passing, the hand path has three progress segments: 0–0.25 from above
				// the start to the board edge, 0.25–0.5 back to above the player, and 0.5–0.625
				// into the hand. After that, handPosition keeps the live hand value.
				if (this.willSelfPass)
				{
					if (progress < 0.25f)
					{
						Vector3 handStart = this.originalPosition + Vector3.up;
						Vector3 boardEdge = this.player.basketController.boardEdgeTransform.position;
						// The board edge's z is mirrored by court side and by the sign of the
						// start's z.
						boardEdge.z *= -(float)this.player.courtBasketID * handStart.z.GetPosNeg();
						handPosition = handStart.CLerp(boardEdge, -1f, progress / 0.25f);
					}
					else if (progress < 0.5f)
					{
						Vector3 handStart = this.originalPosition + Vector3.up;
						Vector3 boardEdge = this.player.basketController.boardEdgeTransform.position;
						boardEdge.z *= -(float)this.player.courtBasketID * handStart.z.GetPosNeg();
						handPosition = boardEdge.CLerp(this.player.thisTransform.position + Vector3.up, 1f, (progress - 0.25f) / 0.25f);
					}
					else if (progress < 0.625f)
					{
						Vector3 abovePlayer = this.player.thisTransform.position + Vector3.up;
						handPosition = abovePlayer.CLerp(this.player.handPosition, 0f, (progress - 0.5f) / 0.125f);
					}
				}
				if (this.isSlammed)
				{
					// t goes from 0 to 1 over the last 0.25 s. For example, elapsed 1.125 of 1.25
					// gives t = 0.5 before jumpCurve reshapes it.
					float t = (this.elapsed - (this.duration - 0.25f)) / 0.25f;
					t = 1f - this.player.jumpCurve.Evaluate(1f - t);
					position = Vector3.Lerp(this.slamPosition + Vector3.up * this.jumpHeight, this.targetPosition, t);
					// Height uses a separately reshaped t that is doubled and capped at 1, so y
					// reaches the target height once that t passes 0.5, before the horizontal move
					// ends.
					t = 1f - this.player.jumpCurve.Evaluate(this.player.jumpCurve.Evaluate(this.player.jumpCurve.Evaluate(1f - t)));
					position.y = Mathf.Lerp(this.jumpHeight, this.targetPosition.y, Mathf.Min(t * 2f, 1f));
				}
				else
				{
					// The launch covers duration minus the 0.25 s slam time. Horizontal motion is
					// linear, while height is jumpCurve applied twice, scaled by jumpHeight.
					float launchProgress = this.elapsed / (this.duration - 0.25f);
					position = Vector3.Lerp(this.originalPosition, this.slamPosition + Vector3.up * this.jumpHeight, launchProgress);
					position.y = this.player.jumpCurve.Evaluate(this.player.jumpCurve.Evaluate(launchProgress)) * this.jumpHeight;
				}
			}
			else
			{
				// During the hang, progress comes from the inverted animator axisY rather than
				// from elapsed; elapsed still counts toward the 1.5 s hang.
				progress = 1f - this.player.animatorController.axisY;
				position = Vector3.Lerp(this.originalPosition, this.targetPosition, this.player.jumpCurve.Evaluate(progress));
				position.y = Mathf.Lerp(this.originalPosition.y, this.targetPosition.y, 1f - this.player.jumpCurve.Evaluate(1f - progress));
			}
			this.player.dunkBallPosition = handPosition;
			this.player.thisTransform.position = position;
			if (!this.isHanged && this.elapsed >= this.duration)
			{
				// Scores only if the ball's status is still Dunking, meaning nothing changed it
				// during the jump.
				if (this.player.ball.currentStatusID == BallController.StatusID.Dunking)
				{
					if (this.player.IsElectrified())
					{
						// An electrified dunk knocks back the teammate, this player's matchup, and
						// the teammate's matchup.
						this.Knockback(this.player.teammatePlayer);
						this.Knockback(this.player.matchupPlayer);
						this.Knockback(this.player.teammatePlayer.matchupPlayer);
					}
					this.player.ball.willBasket = true;
					this.player.ball.Shot(this.player, 0f, 0f, true, true);
				}
				BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_ring, 1f, false);
				BSDebugger.Log("DUNKED!");
				this.isHanged = true;
				this.player.animatorController.HangDunk();
				// Restarts timing for a 1.5 s hang. The target is one unit from the aim point
				// toward the previous start, at floor height, and the start becomes the current
				// position.
				this.elapsed = 0f;
				this.duration = 1.5f;
				this.targetPosition = aimPosition + (this.originalPosition - aimPosition).normalized;
				this.originalPosition = this.player.thisTransform.position;
				this.jumpHeight = 0f;
				this.targetPosition.y = 0f;
			}
		}
		else
		{
			// When the hang ends, the player is put on the floor and returned to its main action
			// state.
			position.y = 0f;
			this.player.thisTransform.position = position;
			this.player.ChangeActionState(this.player.mainActionStatedID);
			this.player.animatorController.isGrounded = true;
		}
	}

	private void Knockback(PlayerController otherPlayer)
	{
		// Pushes the other player directly away from the dunker on the floor plane, with knockback
		// between 1 and 2.
		Vector3 pushDirection = (otherPlayer.thisTransform.position.FloorPosition() - this.player.thisTransform.position.FloorPosition()).normalized;
		otherPlayer.moveDirection = pushDirection;
		otherPlayer.knockback = 1f + UnityEngine.Random.value;
		otherPlayer.ChangeActionState(PlayerController.ActionStateID.Knockback);
	}
}
