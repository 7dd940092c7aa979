/*
 * Runs the jump ball. While the ball is DeadBall or Jumpball, each player walks to a jump-ball
 * spot chosen by playerID and mirrored by court side, faces the basket on arrival, and fires
 * onReadyTriggered once within 0.1 units. When the ball leaves those statuses, only playerID 2
 * jumps: it arcs toward a point over one second and taps the ball once when the ball is loose and
 * within 2 units. After a second, each player in this state is grounded and returned to its main
 * action state.
 */
using System;
using UnityEngine;

public class JumperActionState : FSMState
{
	public PlayerController player;

	private float duration;

	private float elapsed;

	private bool isJumped;

	private bool isTapped;

	private Vector3 originalPosition;

	private Vector3 targetPosition;

	private Vector3 destinationPosition;

	private float jumpHeight;

	private bool hasTaunted;

	private float tauntDuration;

	public JumperActionState(int id) : base(id)
	{
	}

	public override void DoBeforeEntering()
	{
		// Jump height grows with the block rating, at 1.5 plus half of block.GetValue(); for
		// example, a value of 1 gives 2.
		this.jumpHeight = 1.5f + this.player.rating.block.GetValue() * 0.5f;
		this.elapsed = 0f;
		this.duration = 1f;
		this.isTapped = false;
		this.isJumped = false;
		this.player.thisTransform.rotation = this.player.thisTransform.position.LookRotationY(this.player.GetBasketPosition().FloorPosition());
		if (this.IsJumper())
		{
			// Only the jumper takes stance 2, and DoBeforeLeaving puts that player back to stance
			// 0.
			this.player.animatorController.stance = 2f;
		}
		if (this.player.playerID == 1)
		{
			this.destinationPosition = BSGameplaySettings.JUMPBALL_POSITION_1;
		}
		else
		{
			this.destinationPosition = BSGameplaySettings.JUMPBALL_POSITION_2;
		}
		this.destinationPosition *= -(float)this.player.courtBasketID;
		this.hasTaunted = true;
	}

	private void Taunt()
	{
		this.hasTaunted = true;
		this.player.animatorController.isRunning = false;
		this.player.animatorController.forwardSpeed = 0f;
		this.player.animatorController.sideSpeed = 0f;
		this.player.animatorController.WinTaunt();
		// The taunt lasts a random 2 to 4 s, during which Act returns early and the player does
		// not move.
		this.tauntDuration = 2f + UnityEngine.Random.value * 2f;
		this.player.UpdateFaceMode(FaceSwapper.FaceMode.expression1);
		this.player.taunt = PlayerController.TauntType.None;
	}

	public override void DoBeforeLeaving()
	{
		if (this.IsJumper())
		{
			this.player.animatorController.stance = 0f;
		}
	}

	private bool IsJumper()
	{
		return this.player.playerID == 2;
	}

	public override void Act(float deltaTime)
	{
		if (this.tauntDuration > 0f)
		{
			this.tauntDuration -= Time.deltaTime;
			if (this.tauntDuration <= 0f)
			{
				this.player.animatorController.isGrounded = true;
				this.player.UpdateFaceMode(FaceSwapper.FaceMode.normal);
			}
			return;
		}
		if (this.player.ball.currentStatusID == BallController.StatusID.DeadBall || this.player.ball.currentStatusID == BallController.StatusID.Jumpball)
		{
			Vector3 velocity = this.destinationPosition - this.player.thisTransform.position;
			velocity.y = 0f;
			// Walking speed is capped at 3 units/s and below that equals the remaining distance.
			if (velocity.magnitude > 3f)
			{
				velocity = velocity.normalized * 3f;
			}
			Vector3 step = velocity * deltaTime;
			if (velocity != Vector3.zero)
			{
				Vector3 position = this.player.thisTransform.position + step;
				this.player.thisTransform.position = position;
				this.player.animatorController.isRunning = true;
				Quaternion to = this.player.thisTransform.rotation;
				// Measured after this frame's step.
				float distance = Vector3.Distance(this.destinationPosition, this.player.thisTransform.position);
				if (distance > 1f)
				{
					to = this.player.thisTransform.position.LookRotationY(this.player.thisTransform.position + velocity);
				}
				else
				{
					if (distance < 1f && !this.hasTaunted)
					{
						this.Taunt();
						return;
					}
					// Fires once within 0.1 units, then clears the callback. Because speed equals
					// distance below 3 units, distance shrinks by a factor of about (1 −
					// deltaTime) per frame, so going from 1 unit to 0.1 takes roughly 2.3 s.
					if (distance < 0.1f && this.player.onReadyTriggered != null)
					{
						this.player.onReadyTriggered(this.player);
						this.player.onReadyTriggered = null;
					}
					to = this.player.thisTransform.position.LookRotationY(this.player.basketController.fixedBasketPosition);
				}
				this.player.thisTransform.rotation = Quaternion.Slerp(this.player.thisTransform.rotation, to, deltaTime * 2f);
				float forwardSpeed = Vector3.Dot(this.player.thisTransform.forward, velocity);
				float sideSpeed = Vector3.Dot(this.player.thisTransform.right, velocity);
				sideSpeed *= 0.75f;
				this.player.animatorController.forwardSpeed = forwardSpeed;
				this.player.animatorController.sideSpeed = sideSpeed;
			}
			else
			{
				this.player.animatorController.isRunning = false;
				this.player.animatorController.forwardSpeed = 0f;
				this.player.animatorController.sideSpeed = 0f;
			}
			return;
		}
		Vector3 jumpPosition = this.player.thisTransform.position;
		if (this.elapsed < this.duration)
		{
			// elapsed counts for every player, so non-jumpers also leave after one second without
			// moving.
			this.elapsed += deltaTime;
			if (this.IsJumper())
			{
				if (!this.isJumped)
				{
					// The start is captured on the first frame after the ball leaves
					// DeadBall/Jumpball, not on entry.
					this.originalPosition = this.player.thisTransform.position;
					// The target is an absolute point 0.25 units from the origin along x, mirrored
					// by court side, not an offset from the start.
					this.targetPosition = Vector3.right * 0.25f * -(float)this.player.courtBasketID;
					this.isJumped = true;
					this.player.animatorController.JumpTip();
				}
				else if (!this.isTapped && this.player.ball.currentStatusID == BallController.StatusID.LooseBall && this.player.GetDistanceFromBall(default(Vector3)) < 2f)
				{
					this.player.animatorController.stance = 0f;
					this.isTapped = true;
					this.player.ball.JumpTip(this.player);
				}
				// The ratio is not clamped and can exceed 1 on the last frame.
				jumpPosition = this.originalPosition.CLerp(this.targetPosition, this.jumpHeight, this.elapsed / this.duration);
				this.player.thisTransform.position = jumpPosition;
			}
		}
		else
		{
			this.player.animatorController.isGrounded = true;
			this.player.ChangeActionState(this.player.mainActionStatedID);
		}
	}
}
