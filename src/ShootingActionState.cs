using UnityEngine;

/// <summary>
/// Jump shot: the ball carrier rises, lets the ball go near the top of the jump with a make chance
/// from his accuracy at that moment, and lands back in the main state.
/// </summary>
public class ShootingActionState : FSMState
{
	public PlayerController player;

	private float duration;

	private float elapsed;

	private float releaseTime;

	private bool isReleased;

	private bool isValid;

	private Vector3 originalPosition;

	public ShootingActionState(int id) : base(id)
	{
	}

	public override void DoBeforeEntering()
	{
		this.elapsed = 0f;
		this.duration = 1f;
		this.releaseTime = 0.45f;
		this.isReleased = false;
		this.originalPosition = this.player.thisTransform.position.FloorPosition();
		// Only the carrier of a handled ball shoots; anyone else goes straight back.
		this.isValid = this.player.ball.ownerPlayer == this.player && this.player.ball.currentStatusID == BallController.StatusID.Handled;
		if (!this.isValid)
		{
			return;
		}
		this.player.ball.currentStatusID = BallController.StatusID.Shooting;
		this.player.ball.OnShootEnter(this.player);
		this.player.thisTransform.rotation = this.originalPosition.LookRotationY(this.player.basketController.fixedBasketPosition);
		this.player.animatorController.LaunchShot(this.player.isLefty);
		this.player.UpdateFaceMode(FaceSwapper.FaceMode.expression1);
	}

	public override void DoBeforeLeaving()
	{
		// Taken out of the shot before the release, the shooter keeps the ball in hand.
		if (this.isValid && !this.isReleased && this.player.ball.ownerPlayer == this.player && this.player.ball.currentStatusID == BallController.StatusID.Shooting)
		{
			this.player.ball.currentStatusID = BallController.StatusID.Handled;
		}
		this.player.animatorController.ResetShot();
		this.player.UpdateShootAccuracyIndicator(0f);
		this.player.thisTransform.position = this.player.thisTransform.position.FloorPosition();
	}

	public override void Act(float deltaTime)
	{
		if (!this.isValid)
		{
			this.player.ChangeActionState(this.player.mainActionStatedID);
			return;
		}
		if (this.elapsed < this.duration)
		{
			this.elapsed += deltaTime;
			this.player.thisTransform.position = this.originalPosition.CLerp(this.originalPosition, this.player.jumpshotLeap * 0.5f, this.elapsed / this.duration);
			if (!this.isReleased)
			{
				float accuracy = this.player.GetAccuracy();
				this.player.UpdateShootAccuracyIndicator(accuracy);
				if (this.elapsed >= this.releaseTime)
				{
					this.isReleased = true;
					this.Release(accuracy);
				}
			}
		}
		else
		{
			this.player.thisTransform.position = this.originalPosition;
			this.player.animatorController.isGrounded = true;
			this.player.ChangeActionState(this.player.mainActionStatedID);
		}
	}

	private void Release(float accuracy)
	{
		// A block during the rise leaves nothing to release.
		if (this.player.ball.ownerPlayer != this.player || this.player.ball.currentStatusID != BallController.StatusID.Shooting)
		{
			return;
		}
		// Longer shots fly higher and longer: from 6 units out, lob 1.72 over 0.96 s.
		float distance = this.player.GetFloorDistanceFromBasket();
		this.player.animatorController.ReleaseShot();
		this.player.ball.Shot(this.player, 1f + distance * 0.12f, 0.6f + distance * 0.06f, UnityEngine.Random.value < accuracy, false);
	}
}
