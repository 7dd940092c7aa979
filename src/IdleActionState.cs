/*
 * Plays a two-second win taunt. On entry the animator is grounded and stopped, and a facing near
 * 180° is chosen. Act turns toward it until the timer runs out, then sets running, returns to the
 * main action state and restores the normal face.
 */
using System;
using UnityEngine;

public class IdleActionState : FSMState
{
	public PlayerController player;

	private float duration;

	private Quaternion tauntRotation;

	public IdleActionState(int id) : base(id)
	{
	}

	public override void DoBeforeEntering()
	{
		this.player.animatorController.stance = 0f;
		this.player.animatorController.isGrounded = true;
		this.player.animatorController.isRunning = false;
		this.player.animatorController.forwardSpeed = 0f;
		this.player.animatorController.sideSpeed = 0f;
		this.duration = 2f;
		// The yaw is 180° plus a random offset between −30° and 30°; for example, a random value
		// of 0.75 gives 195°.
		this.tauntRotation = Quaternion.Euler(Vector3.up * (180f + (UnityEngine.Random.value * 60f - 30f)));
		this.player.animatorController.WinTaunt();
		this.player.UpdateFaceMode(FaceSwapper.FaceMode.expression1);
	}

	public override void DoBeforeLeaving()
	{
	}

	public override void Act(float deltaTime)
	{
		if (this.duration > 0f)
		{
			// The countdown uses Time.deltaTime, not the deltaTime argument.
			this.duration -= Time.deltaTime;
			this.player.transform.rotation = Quaternion.Lerp(this.player.transform.rotation, this.tauntRotation, Time.deltaTime * 10f);
		}
		else
		{
			this.player.animatorController.isRunning = true;
			this.player.ChangeActionState(this.player.mainActionStatedID);
			this.player.UpdateFaceMode(FaceSwapper.FaceMode.normal);
		}
	}
}
