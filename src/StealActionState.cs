using UnityEngine;

/// <summary>
/// Steal: a short lunge and a swipe at the ball handler; the swipe knocks the ball loose, and the
/// handler back, with a chance from the steal rating against the handler's dribble.
/// </summary>
public class StealActionState : FSMState
{
	public PlayerController player;

	private float duration;

	private float elapsed;

	private bool isTried;

	private PlayerController target;

	public StealActionState(int id) : base(id)
	{
	}

	public override void DoBeforeEntering()
	{
		this.elapsed = 0f;
		this.duration = 0.6f;
		this.isTried = false;
		this.target = this.player.ball.ownerPlayer;
		this.player.moveDirection = Vector3.zero;
		this.player.animatorController.Steal();
		this.player.UpdateFaceMode(FaceSwapper.FaceMode.expression1);
	}

	public override void Act(float deltaTime)
	{
		if (this.elapsed < this.duration)
		{
			this.elapsed += deltaTime;
			if (this.target != null)
			{
				Vector3 toTarget = (this.target.floorPosition - this.player.floorPosition).Norm();
				this.player.thisTransform.rotation = Quaternion.Slerp(this.player.thisTransform.rotation, this.player.thisTransform.position.LookRotationY(this.target.thisTransform.position), deltaTime * 10f);
				if (this.elapsed < 0.3f)
				{
					this.player.thisTransform.position = this.player.LimitBounds(this.player.thisTransform.position + toTarget * 2f * deltaTime);
				}
			}
			if (!this.isTried && this.elapsed >= 0.25f)
			{
				this.isTried = true;
				this.TrySteal();
			}
		}
		else
		{
			this.player.ChangeActionState(this.player.mainActionStatedID);
		}
	}

	private void TrySteal()
	{
		PlayerController owner = this.player.ball.ownerPlayer;
		if (owner == null || owner.courtBasketID == this.player.courtBasketID || this.player.ball.currentStatusID != BallController.StatusID.Handled)
		{
			return;
		}
		if (this.player.floorPosition.FloorDistance(owner.floorPosition) > 1.5f)
		{
			return;
		}
		// Steal 80 against dribble 50: 0.15 + 0.24 - 0.075 = 0.315.
		float chance = 0.15f + 0.3f * this.player.rating.steal.GetValue() - 0.15f * owner.rating.dribble.GetValue();
		if (UnityEngine.Random.value < chance)
		{
			this.player.ball.Stolen(this.player);
			// The robbed handler staggers away, so the loose ball is not simply his again.
			owner.moveDirection = (owner.floorPosition - this.player.floorPosition).Norm();
			owner.knockback = 0.5f;
			owner.ChangeActionState(PlayerController.ActionStateID.Knockback);
		}
	}
}
