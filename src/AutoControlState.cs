using UnityEngine;

/// <summary>
/// The computer-run main state. Each frame it steers a simulated stick toward where the play wants
/// the player and moves him; after a short reaction delay it may pick an action instead: shoot,
/// drive, pass, cross over or fake with the ball; block, steal or push on defence; jump for a
/// loose ball.
/// </summary>
public class AutoControlState : FSMState
{
	public PlayerController player;

	/// <summary>
	/// Seconds until the next action may be chosen.
	/// </summary>
	private float decisionDelay;

	private float spotDelay;

	private Vector3 offBallSpot;

	/// <summary>
	/// Seconds this player has held the ball.
	/// </summary>
	private float possessionTime;

	public AutoControlState(int id) : base(id)
	{
	}

	public override void DoBeforeEntering()
	{
		this.player.moveDirection = Vector3.zero;
		this.player.thisTransform.position = this.player.thisTransform.position.FloorPosition();
		this.player.animatorController.isGrounded = true;
		this.player.UpdateFaceMode(FaceSwapper.FaceMode.normal);
		this.decisionDelay = this.ReactionTime();
		this.spotDelay = 0f;
	}

	public override void DoBeforeLeaving()
	{
		this.player.thisTransform.position = this.player.thisTransform.position.FloorPosition();
	}

	public override void Act(float deltaTime)
	{
		this.decisionDelay -= deltaTime;
		this.spotDelay -= deltaTime;
		BallController ball = this.player.ball;
		Vector3 direction;
		if (ball.currentStatusID == BallController.StatusID.LooseBall)
		{
			direction = this.LooseBall();
		}
		else if (ball.currentStatusID == BallController.StatusID.Shot)
		{
			direction = this.ShotInFlight();
		}
		else if (ball.ownerPlayer == null || !this.IsLive(ball.currentStatusID))
		{
			// Dead ball, jump ball or inbound: wait in place.
			direction = Vector3.zero;
		}
		else if (this.player.isOnBall())
		{
			direction = this.OnBall(deltaTime);
		}
		else if (this.player.isOffense())
		{
			direction = this.OffBall();
		}
		else
		{
			direction = this.Defend();
		}
		if (!this.player.isOnBall())
		{
			this.possessionTime = 0f;
		}
		// An action chosen above has already switched the state.
		if (!this.player.IsCurrentState(PlayerController.ActionStateID.AutoControl))
		{
			return;
		}
		this.player.SimulateAnalogDirection(direction);
		this.player.Move(deltaTime);
	}

	private bool IsLive(BallController.StatusID status)
	{
		return status == BallController.StatusID.Handled || status == BallController.StatusID.Shooting
			|| status == BallController.StatusID.Layup || status == BallController.StatusID.Dunking
			|| status == BallController.StatusID.Passed || status == BallController.StatusID.AlleyPassed;
	}

	private float ReactionTime()
	{
		return 0.2f + UnityEngine.Random.value * 0.3f;
	}

	/// <summary>
	/// Floor direction to a point, or zero once within stopRange of it.
	/// </summary>
	private Vector3 Toward(Vector3 point, float stopRange)
	{
		Vector3 direction = (point - this.player.floorPosition).FloorPosition();
		return direction.magnitude > stopRange ? direction : Vector3.zero;
	}

	private Vector3 LooseBall()
	{
		BallController ball = this.player.ball;
		if (!this.player.IsCloserToBall())
		{
			// The teammate goes for it; this one closes in behind.
			return this.Toward(ball.floorPosition, 3f);
		}
		// A ball still high off the rim is met with a jump; Move picks it up from the floor.
		if (this.decisionDelay <= 0f && ball.position.y > 1.5f && this.player.situation.distanceFromBall.GetValue() < 2f)
		{
			this.decisionDelay = this.ReactionTime();
			this.player.ChangeActionState(PlayerController.ActionStateID.Rebound);
			return Vector3.zero;
		}
		return this.Toward(ball.floorPosition, 0f);
	}

	private Vector3 ShotInFlight()
	{
		BallController ball = this.player.ball;
		bool isOwnShot = this.player.isOffense();
		// The basket shot at: the own one on offence, the defended one otherwise.
		Vector3 basket = (isOwnShot ? this.player.basketController : this.player.matchupPlayer.basketController).fixedBasketPosition.FloorPosition();
		if (!isOwnShot && this.decisionDelay <= 0f && ball.GetElapsedDurationPercent() < 0.3f && this.player.situation.distanceFromBall.GetValue() < 2f)
		{
			this.decisionDelay = this.ReactionTime();
			if (UnityEngine.Random.value < 0.5f * this.player.rating.block.GetValue())
			{
				this.player.moveDirection = (ball.floorPosition - this.player.floorPosition).Norm();
				this.player.ChangeActionState(PlayerController.ActionStateID.Blocking);
				return Vector3.zero;
			}
		}
		bool isCrashing = isOwnShot ? this.player.IsCloserForOffensiveRebound() : this.player.IsCloserForDefensiveRebound();
		// The closer one goes under the rim, the other waits farther out toward the centre.
		float distanceOut = isCrashing ? 1.5f : 4.5f;
		return this.Toward(basket + (Vector3.zero - basket).Norm() * distanceOut, 0.3f);
	}

	private Vector3 OnBall(float deltaTime)
	{
		this.possessionTime += deltaTime;
		PlayerController defender;
		float defenderDistance = this.player.GetNearestFloorOpponent(out defender);
		if (this.decisionDelay <= 0f)
		{
			this.decisionDelay = this.ReactionTime();
			if (this.ChooseBallAction(defenderDistance))
			{
				return Vector3.zero;
			}
		}
		// Drive at the basket, stepping around a defender who stands in the way.
		Vector3 basket = this.player.basketController.fixedBasketPosition.FloorPosition();
		Vector3 toBasket = (basket - this.player.floorPosition).Norm();
		if (defenderDistance < 1.6f && this.player.AngleBetweenPositions(basket, defender.floorPosition) < 0.2f)
		{
			Vector3 side = Vector3.Cross(Vector3.up, toBasket);
			float away = Vector3.Dot(side, defender.floorPosition - this.player.floorPosition) > 0f ? -1f : 1f;
			return toBasket + side * away * 1.2f;
		}
		return toBasket;
	}

	/// <summary>
	/// True when an action was asked for.
	/// </summary>
	private bool ChooseBallAction(float defenderDistance)
	{
		PlayerArea area = this.player.playerArea;
		PlayerController teammate = this.player.teammatePlayer;
		PlayerController teammateDefender;
		bool isTeammateOpen = teammate.GetNearestFloorOpponent(out teammateDefender) > 2.5f && teammate.IsCurrentState(teammate.mainActionStatedID);
		bool isTeammateCloser = teammate.GetFloorDistanceFromBasket() < this.player.GetFloorDistanceFromBasket();
		bool isOpen = defenderDistance > 2f;

		if (area == PlayerArea.CloseRange)
		{
			// Dunk or layup.
			this.player.Shoot();
			return true;
		}
		if (area != PlayerArea.BackCourt && isOpen)
		{
			float shotChance = (area == PlayerArea.ThreePointLane ? 0.5f : 0.35f) * this.player.tendency.GetOutsideShotTendency();
			if (UnityEngine.Random.value < shotChance)
			{
				this.player.Shoot();
				return true;
			}
		}
		if (isTeammateOpen && (isTeammateCloser || this.possessionTime > 3f) && UnityEngine.Random.value < this.player.tendency.GetPassTendency() * 0.5f)
		{
			this.player.ChangeActionState(PlayerController.ActionStateID.Pass);
			return true;
		}
		if (defenderDistance < 1.2f && this.player.speedBoostDuration <= 0f && this.player.canDribble && UnityEngine.Random.value < 0.4f * this.player.rating.dribble.GetValue())
		{
			this.player.ChangeActionState(PlayerController.ActionStateID.GatherStep);
			return true;
		}
		if (defenderDistance < 1.5f && area != PlayerArea.BackCourt && UnityEngine.Random.value < 0.1f)
		{
			this.player.ChangeActionState(PlayerController.ActionStateID.PumpFake);
			return true;
		}
		// Held too long: let it go.
		if (this.possessionTime > 6f)
		{
			if (area != PlayerArea.BackCourt)
			{
				this.player.Shoot();
				return true;
			}
			if (isTeammateOpen)
			{
				this.player.ChangeActionState(PlayerController.ActionStateID.Pass);
				return true;
			}
		}
		return false;
	}

	private Vector3 OffBall()
	{
		if (this.spotDelay <= 0f)
		{
			this.spotDelay = 2f + UnityEngine.Random.value * 2f;
			this.offBallSpot = this.ChooseSpot();
		}
		return this.Toward(this.offBallSpot, 0.4f);
	}

	/// <summary>
	/// A spot on the side of the lane away from the ball handler: a cut to the rim (more for good
	/// dunkers), the wing beyond the arc, or the corner.
	/// </summary>
	private Vector3 ChooseSpot()
	{
		Vector3 basket = this.player.basketController.fixedBasketPosition.FloorPosition();
		Vector3 toCentre = (Vector3.zero - basket).Norm();
		float side = this.player.teammatePlayer.floorPosition.z > 0f ? -1f : 1f;
		float roll = UnityEngine.Random.value;
		if (roll < 0.3f * this.player.rating.dunk.GetValue())
		{
			return basket + toCentre * 1.5f + Vector3.forward * side;
		}
		if (roll < 0.65f)
		{
			return basket + toCentre * 6f + Vector3.forward * side * 3.5f;
		}
		return basket + toCentre * 1.5f + Vector3.forward * side * 5.5f;
	}

	private Vector3 Defend()
	{
		PlayerController matchup = this.player.matchupPlayer;
		BallController ball = this.player.ball;
		PlayerController owner = ball.ownerPlayer;
		if (this.decisionDelay <= 0f && owner != null && owner.courtBasketID != this.player.courtBasketID)
		{
			float ownerDistance = this.player.floorPosition.FloorDistance(owner.floorPosition);
			bool isShooting = ball.currentStatusID == BallController.StatusID.Shooting || ball.currentStatusID == BallController.StatusID.Layup
				|| ball.currentStatusID == BallController.StatusID.Dunking || owner.IsCurrentState(PlayerController.ActionStateID.PumpFake);
			if (isShooting && ownerDistance < 2f)
			{
				this.decisionDelay = this.ReactionTime();
				if (UnityEngine.Random.value < 0.3f + 0.5f * this.player.rating.block.GetValue())
				{
					this.player.moveDirection = (owner.floorPosition - this.player.floorPosition).Norm();
					this.player.ChangeActionState(PlayerController.ActionStateID.Blocking);
					return Vector3.zero;
				}
			}
			else if (ball.currentStatusID == BallController.StatusID.Handled && ownerDistance < 1.4f)
			{
				this.decisionDelay = this.ReactionTime();
				if (UnityEngine.Random.value < 0.1f + 0.15f * this.player.rating.steal.GetValue())
				{
					this.player.StealPush();
					return Vector3.zero;
				}
			}
		}
		// Between the matchup and the defended basket: tight on the handler, sagging off the ball.
		Vector3 basket = matchup.basketController.fixedBasketPosition.FloorPosition();
		float gap = owner == matchup ? 1f : 2f;
		return this.Toward(matchup.floorPosition + (basket - matchup.floorPosition).Norm() * gap, 0.3f);
	}
}
