/*
 * A short player state. On entry it picks the nearest opponent, stops moving and plays the push
 * animation. For 0.5 seconds it turns toward that opponent and, at 0.2 seconds, tries the shove
 * exactly once.
 */
using UnityEngine;

/// <summary>
/// Push: a shove at the nearest opponent, who is knocked back if he is within reach and free
/// (not in the middle of an action).
/// </summary>
public class PushActionState : FSMState
{
	public PlayerController player;

	private float duration;

	private float elapsed;

	private bool isPushed;

	private PlayerController target;

	public PushActionState(int id) : base(id)
	{
	}

	public override void DoBeforeEntering()
	{
		this.elapsed = 0f;
		this.duration = 0.5f;
		this.isPushed = false;
		this.player.GetNearestFloorOpponent(out this.target);
		this.player.moveDirection = Vector3.zero;
		this.player.animatorController.Push();
		this.player.UpdateFaceMode(FaceSwapper.FaceMode.expression1);
	}

	public override void Act(float deltaTime)
	{
		if (this.elapsed < this.duration)
		{
			this.elapsed += deltaTime;
			// Slerp by deltaTime × 10 turns through part of the remaining angle each tick, about a
			// sixth at 60 fps.
			this.player.thisTransform.rotation = Quaternion.Slerp(this.player.thisTransform.rotation, this.player.thisTransform.position.LookRotationY(this.target.thisTransform.position), deltaTime * 10f);
			if (!this.isPushed && this.elapsed >= 0.2f)
			{
				this.isPushed = true;
				if (this.player.floorPosition.FloorDistance(this.target.floorPosition) < 1.5f && this.target.IsCurrentState(this.target.mainActionStatedID))
				{
					this.target.moveDirection = (this.target.floorPosition - this.player.floorPosition).Norm();
					// Knockback is 0.25 plus the pusher's push strength against this target,
					// directed away from the pusher.
					this.target.knockback = 0.25f + this.player.rating.GetPushStrength(this.target);
					this.target.ChangeActionState(PlayerController.ActionStateID.Knockback);
				}
			}
		}
		else
		{
			// Returns to the main state after 0.5 seconds, whether or not the shove landed.
			this.player.ChangeActionState(this.player.mainActionStatedID);
		}
	}
}
