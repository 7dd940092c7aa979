using UnityEngine;

/// <summary>
/// Pump fake: the carrier shows a shot without leaving the floor, keeping the ball, then goes back
/// to the main state.
/// </summary>
public class PumpFakeActionState : FSMState
{
	public PlayerController player;

	private float duration;

	private float elapsed;

	public PumpFakeActionState(int id) : base(id)
	{
	}

	public override void DoBeforeEntering()
	{
		this.elapsed = 0f;
		this.duration = 0.6f;
		// A dunk or shot turned into a fake hands the ball back to the dribble.
		if (this.player.ball.ownerPlayer == this.player && (this.player.ball.currentStatusID == BallController.StatusID.Dunking || this.player.ball.currentStatusID == BallController.StatusID.Shooting || this.player.ball.currentStatusID == BallController.StatusID.Layup))
		{
			this.player.ball.currentStatusID = BallController.StatusID.Handled;
		}
		this.player.thisTransform.position = this.player.thisTransform.position.FloorPosition();
		this.player.animatorController.isGrounded = true;
		this.player.thisTransform.rotation = this.player.thisTransform.position.LookRotationY(this.player.basketController.fixedBasketPosition);
		this.player.animatorController.PumpFake();
		this.player.UpdateFaceMode(FaceSwapper.FaceMode.expression1);
	}

	public override void Act(float deltaTime)
	{
		if (this.elapsed < this.duration)
		{
			this.elapsed += deltaTime;
		}
		else
		{
			this.player.ChangeActionState(this.player.mainActionStatedID);
		}
	}
}
