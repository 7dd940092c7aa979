/*
 * Positions players for an inbound. On entry each player picks a destination and a look point from
 * its side (offense when the ball's teamID matches its courtBasketID) and from whether it is the
 * game manager's randomInbounder. The offensive inbounder also takes the ball out of anyone's
 * hands. Act first plays out any pending taunt. It then lets the offensive inbounder chase and
 * grab the ball, and otherwise walks players toward their destinations, firing onReadyTriggered
 * once inside a readiness radius. The callback is cleared after it fires, so each player reports
 * ready once per assignment.
 */
using System;
using UnityEngine;

public class InboundActionState : FSMState
{
	public PlayerController player;

	private Vector3 ballPosition;

	private Vector3 destinationPosition;

	private Vector3 lookPosition;

	private bool isInboundPasser;

	private bool isOffense;

	private float tauntDuration;

	private Quaternion tauntRotation;

	public InboundActionState(int id) : base(id)
	{
	}

	public override void DoBeforeEntering()
	{
		this.player.animatorController.stance = 0f;
		this.player.animatorController.isGrounded = true;
		this.player.animatorController.isRunning = false;
		this.player.animatorController.forwardSpeed = 0f;
		this.player.animatorController.sideSpeed = 0f;
		this.isInboundPasser = (this.player.playerID == this.player.gameManager.randomInbounder);
		this.isOffense = (this.player.ball.teamID == this.player.courtBasketID);
		if (this.isOffense)
		{
			if (this.isInboundPasser)
			{
				this.player.ball.ownerPlayer = null;
				this.player.ball.currentStatusID = BallController.StatusID.Inbound;
				// Court positions are mirrored by courtBasketID: offense multiplies by its
				// negation, defense by the value itself.
				this.destinationPosition = BSGameplaySettings.INBOUND_OFF_POSITION_2 * -(float)this.player.courtBasketID;
				this.lookPosition = this.player.basketController.fixedBasketPosition;
			}
			else
			{
				this.destinationPosition = BSGameplaySettings.INBOUND_OFF_POSITION_1 * -(float)this.player.courtBasketID;
				this.lookPosition = BSGameplaySettings.INBOUND_OFF_POSITION_2 * -(float)this.player.courtBasketID;
			}
			// Offensive destinations get a random z between −2 and 2, replacing the setting's z.
			this.destinationPosition.z = UnityEngine.Random.value * 4f - 2f;
		}
		else if (this.isInboundPasser)
		{
			this.destinationPosition = BSGameplaySettings.INBOUND_DEF_POSITION_2 * (float)this.player.courtBasketID;
			this.lookPosition = this.player.basketController.fixedBasketPosition;
		}
		else
		{
			this.destinationPosition = BSGameplaySettings.INBOUND_DEF_POSITION_1 * (float)this.player.courtBasketID;
			this.lookPosition = this.player.basketController.fixedBasketPosition;
		}
		this.player.UpdateFaceMode(FaceSwapper.FaceMode.normal);
		this.player.fakeAnalogDirection = Vector3.zero;
		this.player.RestoreMatchup();
		// A pending taunt runs for 2 s toward a random yaw between 150° and 210°, and is consumed
		// by resetting taunt to None. A Cheer taunt keeps the normal face.
		if (this.player.taunt != PlayerController.TauntType.None)
		{
			if (this.player.taunt == PlayerController.TauntType.Win)
			{
				this.player.animatorController.WinTaunt();
				this.player.UpdateFaceMode(FaceSwapper.FaceMode.expression1);
			}
			else if (this.player.taunt == PlayerController.TauntType.Cheer)
			{
				this.player.animatorController.WinTaunt();
			}
			this.tauntDuration = 2f;
			this.tauntRotation = Quaternion.Euler(Vector3.up * (180f + (UnityEngine.Random.value * 60f - 30f)));
			this.player.taunt = PlayerController.TauntType.None;
		}
	}

	public override void Act(float deltaTime)
	{
		if (this.tauntDuration > 0f)
		{
			this.tauntDuration -= Time.deltaTime;
			// The taunt timer uses Time.deltaTime rather than the deltaTime argument.
			this.player.transform.rotation = Quaternion.Lerp(this.player.transform.rotation, this.tauntRotation, Time.deltaTime * 10f);
			if (this.tauntDuration <= 0f)
			{
				this.player.animatorController.isGrounded = true;
				this.player.UpdateFaceMode(FaceSwapper.FaceMode.normal);
			}
		}
		else if (this.isOffense && this.isInboundPasser && this.player.ball.ownerPlayer != this.player)
		{
			if (this.player.ball.currentStatusID == BallController.StatusID.Inbound)
			{
				this.ChaseBall(deltaTime);
				if (this.player.GetDistanceFromBall(default(Vector3)) < 1f)
				{
					this.player.animatorController.hasBall = true;
					this.player.ball.Grabbed(this.player, true);
				}
			}
		}
		else
		{
			Vector3 velocity = this.destinationPosition - this.player.thisTransform.position;
			velocity.y = 0f;
			// Speed is capped at 3 units/s. Closer than that, velocity equals the remaining
			// offset, so the player slows on approach; for example, 1.5 units away gives 1.5
			// units/s.
			if (velocity.magnitude > 3f)
			{
				velocity = velocity.normalized * 3f;
			}
			Vector3 step = velocity * deltaTime;
			// Measured before this frame's step, and includes any height difference from the
			// destination.
			float distance = Vector3.Distance(this.destinationPosition, this.player.thisTransform.position);
			// The readiness radius is 3 for defenders, 2 for the offensive non-inbounder and 1 for
			// the offensive inbounder.
			float readyRadius = 3f;
			if (this.isOffense)
			{
				if (this.isInboundPasser)
				{
					readyRadius = 1f;
				}
				else
				{
					readyRadius = 2f;
				}
			}
			if (distance < readyRadius && this.player.onReadyTriggered != null)
			{
				// The offensive inbounder reports ready only once it also owns the ball.
				if (this.isOffense && this.isInboundPasser)
				{
					if (this.player.ball.ownerPlayer == this.player)
					{
						this.player.onReadyTriggered(this.player);
						this.player.onReadyTriggered = null;
					}
				}
				else
				{
					this.player.onReadyTriggered(this.player);
					this.player.onReadyTriggered = null;
				}
			}
			if (velocity != Vector3.zero)
			{
				if (this.player.animatorController.hasBall && !this.player.animatorController.isBallHandle)
				{
					this.player.animatorController.isBallHandle = true;
				}
				Vector3 position = this.player.thisTransform.position + step;
				this.player.thisTransform.position = position;
				this.player.animatorController.isRunning = true;
				Quaternion to = this.player.thisTransform.rotation;
				// Beyond 2 units the player faces its direction of travel; closer in, it turns
				// toward its look point.
				if (distance > 2f)
				{
					to = this.player.thisTransform.position.LookRotationY(this.player.thisTransform.position + velocity);
				}
				else
				{
					to = this.player.thisTransform.position.LookRotationY(this.lookPosition);
				}
				this.player.thisTransform.rotation = Quaternion.Slerp(this.player.thisTransform.rotation, to, deltaTime * 2f);
				float forwardSpeed = Vector3.Dot(this.player.thisTransform.forward, velocity);
				float sideSpeed = Vector3.Dot(this.player.thisTransform.right, velocity);
				// Side speed is scaled to 75% before it is passed to the animator.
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
		}
	}

	private void ChaseBall(float deltaTime)
	{
		Vector3 toBall = this.player.ball.thisTransform.position - this.player.thisTransform.position;
		toBall.y = 0f;
		if (toBall != Vector3.zero)
		{
			// Moves at a fixed 5 units/s, while forwardSpeed reports the full distance to the ball
			// rather than the step speed.
			Vector3 position = this.player.thisTransform.position + toBall.normalized * 5f * deltaTime;
			this.player.thisTransform.position = position;
			this.player.animatorController.isRunning = true;
			// The look direction reduces to toBall itself.
			Quaternion to = Quaternion.LookRotation(this.player.thisTransform.position + toBall - this.player.thisTransform.position);
			this.player.thisTransform.rotation = Quaternion.Slerp(this.player.thisTransform.rotation, to, deltaTime * 10f);
			this.player.animatorController.forwardSpeed = toBall.magnitude;
			this.player.animatorController.sideSpeed = 0f;
		}
		else
		{
			this.player.animatorController.isRunning = false;
			this.player.animatorController.forwardSpeed = 0f;
			this.player.animatorController.sideSpeed = 0f;
		}
	}
}
