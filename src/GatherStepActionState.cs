/*
 * Plays a 0.25 s crossover with the animator speeds zeroed, then returns the player to its main
 * action state. Every Act call, including the one that exits, sets speedBoostDuration to 1, so the
 * boost is full when control resumes.
 */
using UnityEngine;

public class GatherStepActionState : FSMState
{
	public PlayerController player;

	private float duration;

	private float elapsed;

	private bool isPassed;

	public GatherStepActionState(int id) : base(id)
	{
	}

	public override void DoBeforeEntering()
	{
		this.duration = 0.25f;
		this.elapsed = 0f;
		this.player.animatorController.isBallHandle = true;
		this.player.animatorController.Crossover();
		this.player.animatorController.forwardSpeed = 0f;
		this.player.animatorController.sideSpeed = 0f;
		this.player.UpdateFaceMode(FaceSwapper.FaceMode.expression1);
	}

	public override void DoBeforeLeaving()
	{
	}

	public override void Act(float deltaTime)
	{
		if (this.elapsed < this.duration)
		{
			this.elapsed += deltaTime;
			this.player.speedBoostDuration = 1f;
		}
		else
		{
			this.player.ChangeActionState(this.player.mainActionStatedID);
			this.player.speedBoostDuration = 1f;
		}
	}
}
