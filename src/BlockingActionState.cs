/*
 * Runs a one-second block jump. On entry it records the player's start point, a target offset by
 * the move direction, and the ball's position. Each Act call then moves the player along a CLerp
 * arc toward that target while turning toward the recorded ball position. Once per jump, when
 * progress is between 0.4 and 0.6, it checks the ball's team and status and its distance against
 * the block range. A passing rating roll deflects the ball. A failed roll against a dunk knocks
 * the blocker back instead. When the second is up, the player is dropped to the floor and returned
 * to its main action state.
 */
using System;
using UnityEngine;

public class BlockingActionState : FSMState
{
	public PlayerController player;

	private float duration;

	private float elapsed;

	private Vector3 originalPosition;

	private Vector3 targetPosition;

	private bool isSwatted;

	private Vector3 ballPosition;

	private float jumpHeight;

	private float blockRange;

	public BlockingActionState(int id) : base(id)
	{
	}

	public override void DoBeforeEntering()
	{
		// Height and range are reread from gameplay settings on every entry, so changed settings
		// take effect on the next attempt.
		this.jumpHeight = BSGameplaySettings.block_height;
		this.blockRange = BSGameplaySettings.block_range;
		this.elapsed = 0f;
		// With a duration of 1, elapsed and the progress ratio used for the swat window are the
		// same number.
		this.duration = 1f;
		this.player.animatorController.JumpReach();
		this.ballPosition = this.player.ball.thisTransform.position;
		this.originalPosition = this.player.thisTransform.position;
		// The target uses moveDirection.Norm() and must be computed before the next line zeroes
		// moveDirection; in the other order the target would equal the start.
		this.targetPosition = this.player.thisTransform.position + this.player.moveDirection.Norm();
		this.player.moveDirection = Vector3.zero;
		// isSwatted limits the block check to at most one run per jump.
		this.isSwatted = false;
		BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_squeak, 0.5f, false);
		// Counted on every attempt, whether or not the block later connects.
		this.player.statsTracker.blockAttempt++;
		this.player.UpdateFaceMode(FaceSwapper.FaceMode.expression1);
	}

	public override void Act(float deltaTime)
	{
		// Holds the current position so the landing branch can flatten it to y = 0.
		Vector3 position = this.player.thisTransform.position;
		if (this.elapsed < this.duration)
		{
			this.elapsed += deltaTime;
			// elapsed is increased before the ratio is taken and is not clamped, so on the final
			// frame the ratio can slightly exceed 1.
			position = (this.player.thisTransform.position = this.originalPosition.CLerp(this.targetPosition, this.jumpHeight, this.elapsed / this.duration));
			// Turns toward the ball position captured on entry, not the live ball, with a blend
			// factor of 2.5 × deltaTime.
			this.player.thisTransform.rotation = Quaternion.Slerp(this.player.thisTransform.rotation, this.player.thisTransform.position.LookRotationY(this.ballPosition), deltaTime * 2.5f);
			// The window is tested per frame, so a long frame that takes progress from 0.35 to
			// 0.65 skips it, and no block is tested for that jump.
			if (!this.isSwatted && this.elapsed / this.duration >= 0.4f && this.elapsed / this.duration <= 0.6f)
			{
				this.isSwatted = true;
				// Proceeds only when the ball's teamID equals the negated courtBasketID and its
				// status is Shot, Dunking, Shooting or Layup.
				if (this.player.ball.teamID == -this.player.courtBasketID && (this.player.ball.currentStatusID == BallController.StatusID.Shot || this.player.ball.currentStatusID == BallController.StatusID.Dunking || this.player.ball.currentStatusID == BallController.StatusID.Shooting || this.player.ball.currentStatusID == BallController.StatusID.Layup))
				{
					// For a Shot the distance is measured to the ball; for Dunking, Shooting or
					// Layup it is replaced by the distance to the ball's owner.
					float distance = this.player.GetDistanceFromBall(default(Vector3));
					if (this.player.ball.currentStatusID == BallController.StatusID.Dunking || this.player.ball.currentStatusID == BallController.StatusID.Shooting || this.player.ball.currentStatusID == BallController.StatusID.Layup)
					{
						distance = this.player.GetDistanceFromBallOwner();
					}
					BSDebugger.Log(string.Concat(new object[]
					{
						"BLOCK?: distance=",
						distance,
						" ",
						this.player.ball.currentStatusID,
						" ",
						this.player.ball.GetElapsedDurationPercent()
					}));
					if (distance < this.blockRange)
					{
						bool canBlock = true;
						// A Shot can be blocked only up to 62.5% of its elapsed duration; for
						// example, at 0.7 canBlock becomes false.
						if (this.player.ball.currentStatusID == BallController.StatusID.Shot && this.player.ball.GetElapsedDurationPercent() > 0.625f)
						{
							canBlock = false;
						}
						// Also cannot block when the ball's owner reports IsElectrified().
						if (this.player.ball.ownerPlayer != null && this.player.ball.ownerPlayer.IsElectrified())
						{
							canBlock = false;
						}
						if (canBlock)
						{
							if (this.player.rating.isBlockSuccess())
							{
								Vector3 deflectTarget = Vector3.zero;
								// The deflect offset has x between 1 and 5, multiplied by
								// courtBasketID, and z between -4 and 4. For example, random
								// values 0.5 and 0.25 give x = 3 × courtBasketID and z = -2, which
								// is then added to the ball position and set to floor height.
								deflectTarget.x = UnityEngine.Random.value * 4f + 1f;
								deflectTarget.z = UnityEngine.Random.value * 8f - 4f;
								deflectTarget.x *= (float)this.player.courtBasketID;
								deflectTarget = this.player.ball.thisTransform.position + deflectTarget;
								deflectTarget.y = 0f;
								// For a dunk, the dunker is pushed along the blocker's forward
								// direction with knockback 0.5 + push strength + (1.5 − distance)
								// × 0.5. For example, strength 1 at distance 1 gives 1.75.
								if (this.player.ball.currentStatusID == BallController.StatusID.Dunking)
								{
									Vector3 normalized = (this.player.ball.ownerPlayer.thisTransform.position.FloorPosition() - this.player.thisTransform.position.FloorPosition()).normalized;
									this.player.ball.ownerPlayer.moveDirection = this.player.thisTransform.forward;
									this.player.ball.ownerPlayer.knockback = 0.5f + (this.player.rating.GetPushStrength(this.player.ball.ownerPlayer) + (1.5f - distance) * 0.5f);
									this.player.ball.ownerPlayer.ChangeActionState(PlayerController.ActionStateID.Knockback);
								}
								// Clears the owner's ball-held animation flag before Blocked
								// receives the deflect target.
								this.player.ball.ownerPlayer.animatorController.hasBall = false;
								this.player.ball.Blocked(this.player, deflectTarget, 1f, 0.5f);
								BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Crowd_cheer, 0.5f, false);
								this.player.animatorController.JumpBlock();
							}
							else if (this.player.ball.currentStatusID == BallController.StatusID.Dunking)
							{
								// When the roll fails against a dunk, the blocker is pushed away
								// from the dunker, using the dunker's push strength against this
								// player and the same distance term.
								Vector3 knockbackDirection = (this.player.thisTransform.position.FloorPosition() - this.player.ball.ownerPlayer.thisTransform.position.FloorPosition()).normalized;
								this.player.moveDirection = knockbackDirection;
								this.player.knockback = 0.5f + (this.player.ball.ownerPlayer.rating.GetPushStrength(this.player) + (1.5f - distance) * 0.5f);
								this.player.ChangeActionState(PlayerController.ActionStateID.Knockback);
							}
							else
							{
								// When the roll fails against any other status, only the block
								// animation plays.
								this.player.animatorController.JumpBlock();
							}
						}
					}
				}
			}
		}
		else
		{
			// Landing: the height is snapped to the floor, the player returns to its main action
			// state, and the animator is marked grounded.
			position.y = 0f;
			this.player.thisTransform.position = position;
			this.player.ChangeActionState(this.player.mainActionStatedID);
			this.player.animatorController.isGrounded = true;
		}
	}
}
