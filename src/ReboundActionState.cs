/*
 * On entry the jump is fixed on the floor: start, a target no more than one unit toward the ball,
 * and a height from the block rating. Each frame Act moves the player by the fraction of the 0.8 s
 * jump done, tries for a loose ball, and at halfway switches to the falling animation. After that
 * it lands on the target and returns to the main state.
 */
using UnityEngine;

/// <summary>
/// Rebound jump: a leap of up to one unit toward the ball, grabbing it if it is loose and within
/// reach on the way, then the landing.
/// </summary>
public class ReboundActionState : FSMState
{
	public PlayerController player;

	private float duration;

	private float elapsed;

	private float jumpHeight;

	private bool isFalling;

	private Vector3 originalPosition;

	private Vector3 targetPosition;

	public ReboundActionState(int id) : base(id)
	{
	}

	public override void DoBeforeEntering()
	{
		this.elapsed = 0f;
		this.duration = 0.8f;
		this.isFalling = false;
		// Good shot blockers get up higher: block 100 jumps 1.2.
		this.jumpHeight = 0.6f + 0.6f * this.player.rating.block.GetValue();
		this.originalPosition = this.player.thisTransform.position.FloorPosition();
		Vector3 toBall = this.player.ball.floorPosition - this.originalPosition;
		// Clamped to one unit: a ball 3 units away gives a target 1 unit toward it, while a ball
		// 0.4 away gives its own floor spot.
		if (toBall.magnitude > 1f)
		{
			toBall = toBall.normalized;
		}
		this.targetPosition = this.originalPosition + toBall;
		this.player.thisTransform.rotation = this.originalPosition.LookRotationY(this.player.ball.position);
		this.player.animatorController.ReboundJump();
		this.player.UpdateFaceMode(FaceSwapper.FaceMode.expression1);
	}

	public override void DoBeforeLeaving()
	{
		// Leaving mid-jump puts the player back on the floor.
		this.player.thisTransform.position = this.player.thisTransform.position.FloorPosition();
	}

	public override void Act(float deltaTime)
	{
		if (this.elapsed < this.duration)
		{
			this.elapsed += deltaTime;
			this.player.thisTransform.position = this.originalPosition.CLerp(this.targetPosition, this.jumpHeight, this.elapsed / this.duration);
			if (this.player.ball.currentStatusID == BallController.StatusID.LooseBall)
			{
				// Tried on every frame of the jump while the ball stays loose.
				this.player.GrabLooseBall(1.5f);
			}
			// Runs once, at 0.4 s into the 0.8 s jump.
			if (!this.isFalling && this.elapsed >= this.duration * 0.5f)
			{
				this.isFalling = true;
				this.player.animatorController.ReboundFall();
			}
		}
		else
		{
			this.player.thisTransform.position = this.targetPosition;
			this.player.animatorController.isGrounded = true;
			this.player.ChangeActionState(this.player.mainActionStatedID);
		}
	}
}
