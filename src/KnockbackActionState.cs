using UnityEngine;

/// <summary>
/// Knocked back: the player slides along moveDirection for player.knockback seconds, slowing to a
/// stop and coming down to the floor if he was in the air; a second or more is a fall.
/// </summary>
public class KnockbackActionState : FSMState
{
	public PlayerController player;

	private float duration;

	private float elapsed;

	private float startHeight;

	private Vector3 direction;

	public KnockbackActionState(int id) : base(id)
	{
	}

	public override void DoBeforeEntering()
	{
		this.elapsed = 0f;
		this.duration = this.player.knockback > 0.1f ? this.player.knockback : 0.1f;
		this.direction = this.player.moveDirection.FloorPosition().Norm();
		this.player.moveDirection = Vector3.zero;
		this.startHeight = this.player.thisTransform.position.y;
		if (this.duration >= 1f)
		{
			this.player.animatorController.KnockbackFall();
		}
		else
		{
			this.player.animatorController.Knockback();
		}
		this.player.UpdateFaceMode(FaceSwapper.FaceMode.expression1);
	}

	public override void Act(float deltaTime)
	{
		if (this.elapsed < this.duration)
		{
			this.elapsed += deltaTime;
			float t = Mathf.Clamp01(this.elapsed / this.duration);
			// 4 units/s at the hit, easing to 0 at the end.
			Vector3 position = this.player.thisTransform.position + this.direction * 4f * (1f - t) * deltaTime;
			position.y = Mathf.Lerp(this.startHeight, 0f, t);
			this.player.thisTransform.position = this.player.LimitBounds(position);
		}
		else
		{
			this.player.thisTransform.position = this.player.thisTransform.position.FloorPosition();
			this.player.animatorController.isGrounded = true;
			this.player.knockback = 0f;
			this.player.ChangeActionState(this.player.mainActionStatedID);
		}
	}
}
