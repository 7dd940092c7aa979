/*
 * Stores the two chosen teams and two players per team on a lazily created object that is kept
 * across scene loads. Each player slot has its own event, raised by that slot's setter, so
 * listeners hear every change to a selection. Team fields change without raising any event.
 */
using UnityEngine;
using System;

public class TeamPlayerSelectionManager : MonoBehaviour  
{

	public event Action<BasketPlayer> onTeam1Player1Changed;
	public event Action<BasketPlayer> onTeam1Player2Changed;

	public event Action<BasketPlayer> onTeam2Player1Changed;
	public event Action<BasketPlayer> onTeam2Player2Changed;

	private BasketballTeam team1;    
	private BasketballTeam team2;    
	private BasketPlayer team1Player1; 
	private BasketPlayer team1Player2;
	private BasketPlayer team2Player1;  
	private BasketPlayer team2Player2;

	private static TeamPlayerSelectionManager instance;

	/// <summary>
	/// Unlike ScreenManagerSingleton, no Init runs here, so every team and player starts null.
	/// </summary>
	public static TeamPlayerSelectionManager Instance {
		get {
			if (instance == null) {
				GameObject gameObject = new GameObject ("TeamPlayerSelectionManager");
				instance = gameObject.AddComponent <TeamPlayerSelectionManager> ();

				GameObject.DontDestroyOnLoad (gameObject);
			}

			return instance;
		}
	}

	/// <summary>
	/// The team goes straight to the field. The players go through the properties, so
	/// onTeam1Player1Changed and then onTeam1Player2Changed fire, even when a value is null or
	/// unchanged.
	/// </summary>
	public void SetTeam1(BasketballTeam team,BasketPlayer player1,BasketPlayer player2)
	{
		team1 = team;
		Team1Player1 = player1;
		Team1Player2 = player2;
	}

	/// <summary>
	/// Works like SetTeam1, raising the two team-2 player events in slot order.
	/// </summary>
	public void SetTeam2(BasketballTeam team,BasketPlayer player1,BasketPlayer player2)
	{
		team2 = team;
		Team2Player1 = player1;
		Team2Player2 = player2;
	}


	/// <summary>
	/// the setters must use for setter(of values) to trigger event
	/// </summary>
	/// <value>The team1 player1.</value>
	public BasketPlayer Team1Player1 {
		get {
			return team1Player1;
		}
		set
		{
			team1Player1 = value;

			// An event with no subscribers is null, so invoking it without this check would throw
			// a NullReferenceException.
			if (onTeam1Player1Changed != null)
				onTeam1Player1Changed (value);
		}
	}

	public BasketPlayer Team1Player2 {
		get {
			return team1Player2;
		}
		set
		{
			team1Player2 = value;

			if (onTeam1Player2Changed != null)
				onTeam1Player2Changed (value);
		}
	}

	public BasketPlayer Team2Player1 {
		get {
			return team2Player1;
		}
		set
		{
			team2Player1 = value;

			if (onTeam2Player1Changed != null)
				onTeam2Player1Changed (value);
		}
	}


	public BasketPlayer Team2Player2 {
		get {
			return team2Player2;
		}
		set
		{
			team2Player2 = value;

			if (onTeam2Player2Changed != null)
				onTeam2Player2Changed (value);
		}
	}

	/// <summary>
	/// Assigning a team here raises no event.
	/// </summary>
	public BasketballTeam Team1 {
		get {
			return team1;
		}
		set {
			team1 = value;
		}
	}

	public BasketballTeam Team2 {
		get {
			return team2;
		}
		set {
			team2 = value;
		}
	}
}
