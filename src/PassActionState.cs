using UnityEngine;

/// <summary>
/// Pass to the teammate: an opponent standing in the lane may pick it off; a teammate close to the
/// rim may get an alley-oop, which he dunks on the catch; otherwise a chest or bounce pass. Poor
/// passers sometimes throw one the receiver fumbles.
/// </summary>
public class PassActionState : FSMState
{
	public PlayerController player;

	private float duration;

	private float elapsed;

	private bool isValid;

	private bool isAlley;

	public PassActionState(int id) : base(id)
	{
	}

	public override void DoBeforeEntering()
	{
		this.elapsed = 0f;
		this.duration = 0.4f;
		this.isAlley = false;
		this.isValid = this.player.ball.ownerPlayer == this.player && this.player.ball.currentStatusID == BallController.StatusID.Handled;
		if (!this.isValid)
		{
			return;
		}
		PlayerController receiver = this.player.teammatePlayer;
		this.player.thisTransform.rotation = this.player.thisTransform.position.LookRotationY(receiver.thisTransform.position);
		this.player.animatorController.Pass();
		bool willFumble = UnityEngine.Random.value < 0.1f * (1f - this.player.rating.pass.GetValue());
		PlayerController interceptor = this.FindInterceptor(this.player.matchupPlayer) ?? this.FindInterceptor(this.player.matchupPlayer.teammatePlayer);
		if (interceptor != null)
		{
			this.player.ball.InterceptedPass(this.player, interceptor, 0.25f);
		}
		else if (this.CanAlleyOop(receiver))
		{
			this.isAlley = true;
			// Held until the catch so the receiver can be sent up for the dunk.
			this.duration = 1f;
			this.player.ball.AlleyPass(this.player, willFumble);
		}
		else
		{
			// One pass in four is a bounce pass.
			float lob = UnityEngine.Random.value < 0.25f ? -1f : 0.5f;
			this.player.ball.Pass(this.player, lob, 1f, willFumble);
		}
	}

	public override void Act(float deltaTime)
	{
		if (!this.isValid)
		{
			this.player.ChangeActionState(this.player.mainActionStatedID);
			return;
		}
		PlayerController receiver = this.player.teammatePlayer;
		if (this.isAlley && this.player.ball.currentStatusID == BallController.StatusID.Dunking && this.player.ball.ownerPlayer == receiver)
		{
			this.isAlley = false;
			receiver.ChangeActionState(PlayerController.ActionStateID.Dunk);
		}
		this.elapsed += deltaTime;
		if (this.elapsed >= this.duration || (!this.isAlley && this.elapsed >= 0.4f))
		{
			this.player.ChangeActionState(this.player.mainActionStatedID);
		}
	}

	/// <summary>
	/// An opponent within 0.5 of the passing lane, between passer and receiver, reads the pass
	/// with a chance from his steal rating.
	/// </summary>
	private PlayerController FindInterceptor(PlayerController opponent)
	{
		Vector3 from = this.player.floorPosition;
		Vector3 lane = this.player.teammatePlayer.floorPosition - from;
		float length = lane.magnitude;
		if (length < 0.01f)
		{
			return null;
		}
		float along = Vector3.Dot(opponent.floorPosition - from, lane / length);
		if (along < length * 0.15f || along > length * 0.85f)
		{
			return null;
		}
		float off = Vector3.Distance(from + lane / length * along, opponent.floorPosition);
		if (off < 0.5f && UnityEngine.Random.value < 0.1f + 0.25f * opponent.rating.steal.GetValue())
		{
			return opponent;
		}
		return null;
	}

	/// <summary>
	/// A free receiver in close range gets the lob with a chance from the passer's rating.
	/// </summary>
	private bool CanAlleyOop(PlayerController receiver)
	{
		return receiver.playerArea == PlayerArea.CloseRange
			&& receiver.IsCurrentState(receiver.mainActionStatedID)
			&& UnityEngine.Random.value < 0.3f + 0.4f * this.player.rating.pass.GetValue();
	}
}
