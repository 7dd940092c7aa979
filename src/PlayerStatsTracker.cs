using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One roster player's match stats. The team tracker keeps it across the quarters (each quarter's
/// scene has new PlayerControllers), so it is found by the roster id.
/// </summary>
public class PlayerStatsTracker
{
	private PlayerController player;
	private int id;

	public float ballHog;
	public int passSuccess;
	public int passFailed;
	public int blockAttempt;
	public int blockSuccess;
	public int stealSuccess;
	public int reboundSuccess;
	public int assist;
	public int score;
	public int threePointsScored;
	public int dunksSuccess;
	public int fieldGoalAttempt;
	public int fieldGoalMade;

	public List<Vector3> madeShotLocations = new List<Vector3>();
	public List<Vector3> missedShotLocations = new List<Vector3>();

	public PlayerStatsTracker(PlayerController player)
	{
		this.player = player;
	}

	/// <summary>
	/// Made field goals over attempts, as a fraction; 0 before any attempt.
	/// </summary>
	public float fieldGoalPercentage
	{
		get { return fieldGoalAttempt == 0 ? 0f : (float)fieldGoalMade / fieldGoalAttempt; }
	}

	/// <summary>
	/// The roster id (BasketPlayer.currentIndex).
	/// </summary>
	public int GetID()
	{
		return id;
	}

	public void AttachPlayer(PlayerController player, int id)
	{
		this.player = player;
		this.id = id;
	}

	public void AddShotLocation(Vector3 position, bool isMade)
	{
		if (isMade)
		{
			madeShotLocations.Add(position);
		}
		else
		{
			missedShotLocations.Add(position);
		}
	}

	public void RemovePlayerControllerReference()
	{
		player = null;
	}
}
