/*
 * Maps input to actions while the player is under direct control. Each Act call reads the active
 * InControl device and the keyboard, moves the player from the combined axes, then fires at most
 * one of three context-dependent actions, checked in J/Action1, K/Action2, L/Action3 order.
 * Entering and leaving the state both snap the player to floor height.
 */
using InControl;
using UnityEngine;

public class ControlActionState : FSMState
{
	public PlayerController player;

	private InputDevice inputDevice;

	public ControlActionState(int id) : base(id)
	{
	}

	public override void DoBeforeEntering()
	{
		this.inputDevice = InputManager.ActiveDevice;
		this.player.moveDirection = Vector3.zero;
		this.player.thisTransform.position = this.player.thisTransform.position.FloorPosition();
		this.player.animatorController.isGrounded = true;
		this.player.UpdateFaceMode(FaceSwapper.FaceMode.normal);
	}

	public override void DoBeforeLeaving()
	{
		this.player.thisTransform.position = this.player.thisTransform.position.FloorPosition();
	}

	/// <summary>
	/// The result depends on possession: with no owner the player rebounds, on offense with the
	/// ball it shoots, and on defense it blocks. On offense without the ball it does nothing.
	/// </summary>
	private void Action1()
	{
		if (this.player.ball.ownerPlayer == null)
		{
			this.player.ChangeActionState(PlayerController.ActionStateID.Rebound);
		}
		else if (this.player.isOffense())
		{
			if (this.player.isOnBall())
			{
				this.player.Shoot();
			}
		}
		else
		{
			this.player.ChangeActionState(PlayerController.ActionStateID.Blocking);
		}
	}

	private void Action2()
	{
		if (this.player.isOffense())
		{
			if (this.player.isOnBall())
			{
				// A gather step starts only when speedBoostDuration is not positive and canDribble
				// is true.
				if (this.player.speedBoostDuration <= 0f && this.player.canDribble)
				{
					this.player.ChangeActionState(PlayerController.ActionStateID.GatherStep);
				}
			}
			else
			{
				this.player.StealPush();
			}
		}
		else
		{
			this.player.StealPush();
		}
	}

	private void Action3()
	{
		if (this.player.isOffense())
		{
			if (this.player.isOnBall())
			{
				this.player.ChangeActionState(PlayerController.ActionStateID.Pass);
			}
		}
	}

	public override void Act(float deltaTime)
	{
		this.inputDevice = InputManager.ActiveDevice;
		this.MoveAct(deltaTime);
		// J and K trigger on every frame they are held, but the third action uses
		// GetKeyDown/WasPressed, so a pass fires only on the press frame.
		if (Input.GetKey(KeyCode.J) || this.inputDevice.Action1.IsPressed)
		{
			this.Action1();
		}
		else if (Input.GetKey(KeyCode.K) || this.inputDevice.Action2.IsPressed)
		{
			this.Action2();
		}
		else if (Input.GetKeyDown(KeyCode.L) || this.inputDevice.Action3.WasPressed)
		{
			this.Action3();
		}
	}

	private void MoveAct(float deltaTime)
	{
		float horizontal = Input.GetAxis("Horizontal");
		float vertical = Input.GetAxis("Vertical");
		// Keyboard and device axes are summed, so holding both can give components beyond the
		// usual ±1 before Move reads them.
		if (this.inputDevice != null)
		{
			horizontal += this.inputDevice.Direction.X;
			vertical += this.inputDevice.Direction.Y;
		}
		this.player.moveDirection = new Vector3(horizontal, 0f, vertical);
		this.player.Move(deltaTime);
	}
}
