/*
 * Drives a player through a layup once the state is entered with the ball in hand. The player
 * turns to the basket, starts the layup animation and travels for 0.9 seconds from his floor
 * position toward a point near the rim. Act reads his accuracy each tick until 0.55 seconds, then
 * releases the ball as a make or miss drawn from that accuracy. After that he lands on the target
 * and returns to his main state. Entering without a handled ball sets nothing up and hands control
 * back on the first tick.
 */
using UnityEngine;

/// <summary>
/// Layup: a leap from close range to just short of the rim, laying the ball up on the way with a
/// make chance from the accuracy there.
/// </summary>
public class LayupActionState : FSMState
{
	public PlayerController player;

	private float duration;

	private float elapsed;

	private float releaseTime;

	private bool isReleased;

	private bool isValid;

	private float jumpHeight;

	private Vector3 originalPosition;

	private Vector3 targetPosition;

	public LayupActionState(int id) : base(id)
	{
	}

	public override void DoBeforeEntering()
	{
		this.elapsed = 0f;
		this.duration = 0.9f;
		this.releaseTime = 0.55f;
		this.isReleased = false;
		this.jumpHeight = 1f;
		this.originalPosition = this.player.thisTransform.position.FloorPosition();
		this.targetPosition = this.originalPosition;
		this.isValid = this.player.ball.ownerPlayer == this.player && this.player.ball.currentStatusID == BallController.StatusID.Handled;
		if (!this.isValid)
		{
			return;
		}
		// The ball is marked Layup here; the release and the exit check both look for that status.
		this.player.ball.currentStatusID = BallController.StatusID.Layup;
		this.player.ball.OnShootEnter(this.player);
		Vector3 basket = this.player.basketController.fixedBasketPosition.FloorPosition();
		Vector3 fromBasket = this.originalPosition - basket;
		// The leap ends 0.8 units short of the rim, or in place when already that close.
		if (fromBasket.magnitude > 0.8f)
		{
			// For example, from 3 units out the target lies 0.8 from the basket on the same line,
			// a 2.2-unit leap.
			this.targetPosition = basket + fromBasket.normalized * 0.8f;
		}
		this.player.thisTransform.rotation = this.originalPosition.LookRotationY(basket);
		this.player.animatorController.LaunchLayup(PlayerAnimatorController.hash.GetLayupId());
		this.player.UpdateFaceMode(FaceSwapper.FaceMode.expression1);
	}

	public override void DoBeforeLeaving()
	{
		// Leaving before the release hands the ball back as Handled, so an interrupted layup keeps
		// possession.
		if (this.isValid && !this.isReleased && this.player.ball.ownerPlayer == this.player && this.player.ball.currentStatusID == BallController.StatusID.Layup)
		{
			this.player.ball.currentStatusID = BallController.StatusID.Handled;
		}
		this.player.UpdateShootAccuracyIndicator(0f);
		// Snaps to floor height, so the next state never starts mid-air.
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
			// t = elapsed / duration is taken after the increment, so it can pass 1 slightly on
			// the last moving tick before the else branch places the player exactly on target.
			this.player.thisTransform.position = this.originalPosition.CLerp(this.targetPosition, this.jumpHeight, this.elapsed / this.duration);
			if (!this.isReleased)
			{
				float accuracy = this.player.GetAccuracy();
				this.player.UpdateShootAccuracyIndicator(accuracy);
				if (this.elapsed >= this.releaseTime)
				{
					this.isReleased = true;
					// Possession is checked again at release, since it may have changed during the
					// leap.
					if (this.player.ball.ownerPlayer == this.player && this.player.ball.currentStatusID == BallController.StatusID.Layup)
					{
						// The make is drawn here: an accuracy of 0.7 gives a 70% chance.
						this.player.ball.Shot(this.player, 0.5f, 0.5f, UnityEngine.Random.value < accuracy, false);
					}
				}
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
