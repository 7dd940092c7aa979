using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a quarter of the two-on-two match in "Test_101": puts the selected players on the four
/// court players, starts play with the jump ball (first quarter) or an inbound, keeps the score
/// and stats from the ball's events, restarts with an inbound after each basket, runs the clock
/// and shows the quarter screen when it ends. The statics carry the match across the reload of
/// the scene for each quarter.
/// </summary>
public class BSGameManager : MonoBehaviour
{
	enum Phase
	{
		JumpBall,
		Inbound,
		Playing,
		QuarterOver
	}

	/// <summary>
	/// The quarter being played; once it ends, the next one (QuarterScreen reads quarter - 1 as the
	/// one just played). The menu sets 1 to start a new match.
	/// </summary>
	public static int quarter = 1;
	public static TeamStatsTracker teamAStats;
	public static TeamStatsTracker teamBStats;

	/// <summary>
	/// The scoring streak in baskets, signed by the court side of the team on it (see
	/// PlayerController.GetTeamMomentumLevel).
	/// </summary>
	public static int momentumSide;

	/// <summary>
	/// The courtBasketID of the user's team (team A); the teams change ends at halftime.
	/// </summary>
	static int userCourtSide = 1;
	static bool isTipWonByTeamA;

	/// <summary>
	/// Team A (the user's, TeamPlayerSelectionManager's team 1) in 0 and 1, team B in 2 and 3. The
	/// user controls player 0 at the start.
	/// </summary>
	public PlayerController[] players = new PlayerController[4];
	public BallController ball;
	/// <summary>
	/// The rings at +x ("RightRing") and -x ("LeftRing"); a team attacks the one on its courtBasketID side.
	/// </summary>
	public BasketController rightBasket;
	public BasketController leftBasket;
	public SimpleCameraFollow cameraFollow;
	/// <summary>
	/// Inactive until the quarter ends; its Start builds the screen.
	/// </summary>
	public QuarterScreen quarterScreen;
	public EndGame endGame;

	public bool isPlay;
	public int randomInbounder = 1;
	public float timeRemaining;

	Phase phase;
	List<PlayerController> readyPlayers = new List<PlayerController>();

	void Start()
	{
		if (IsNewMatch())
		{
			StartNewMatch();
		}
		TeamPlayerSelectionManager selection = SelectTeams();
		BasketPlayer[] roster = { selection.Team1Player1, selection.Team1Player2, selection.Team2Player1, selection.Team2Player2 };
		for (int i = 0; i < players.Length; i++)
		{
			SetupPlayer(i, roster[i]);
		}
		ball.gameManager = this;
		SubscribeToBall();
		timeRemaining = (BSGameplaySettings.game_time_index + 1) * 60f;
		if (quarter == 1)
		{
			StartJumpBall();
		}
		else
		{
			StartQuarterWithInbound();
		}
	}

	/// <summary>
	/// A first quarter, no match kept, or a match already decided (the final screen was shown).
	/// </summary>
	static bool IsNewMatch()
	{
		return quarter <= 1 || teamAStats == null || teamBStats == null || IsMatchDecided();
	}

	/// <summary>
	/// The last quarter (or an extra one) has been played and the score is not tied.
	/// </summary>
	static bool IsMatchDecided()
	{
		return quarter - 1 >= BSGameplaySettings.Game_Quarter_Index && teamAStats.GetOverallScore() != teamBStats.GetOverallScore();
	}

	static void StartNewMatch()
	{
		quarter = 1;
		teamAStats = new TeamStatsTracker();
		teamBStats = new TeamStatsTracker();
		momentumSide = 0;
		userCourtSide = 1;
		MomentumBarManager.ResetAll();
	}

	/// <summary>
	/// The teams and players chosen in the menu; when none were chosen, a default match of the
	/// first two starters of each team.
	/// </summary>
	TeamPlayerSelectionManager SelectTeams()
	{
		TeamPlayerSelectionManager selection = TeamPlayerSelectionManager.Instance;
		if (selection.Team1 == null)
		{
			selection.Team1 = TeamConfig.instance.GetTeam(Teams.Purefoods);
		}
		if (selection.Team2 == null)
		{
			selection.Team2 = TeamConfig.instance.GetTeam(selection.Team1.TeamID == Teams.Ginebra ? Teams.Purefoods : Teams.Ginebra);
		}
		if (selection.Team1Player1 == null || selection.Team1Player2 == null)
		{
			List<BasketPlayer> starters = PlayerConfig.instance.GetStarters(selection.Team1.TeamID);
			selection.SetTeam1(selection.Team1, starters[0], starters[1]);
		}
		if (selection.Team2Player1 == null || selection.Team2Player2 == null)
		{
			List<BasketPlayer> starters = PlayerConfig.instance.GetStarters(selection.Team2.TeamID);
			selection.SetTeam2(selection.Team2, starters[0], starters[1]);
		}
		teamAStats.SetTeam(selection.Team1.TeamID);
		teamBStats.SetTeam(selection.Team2.TeamID);
		return selection;
	}

	/// <summary>
	/// Links one court player to the ball, baskets, teammate and matchup (the players with the same
	/// playerID guard each other) and puts the roster player on him.
	/// </summary>
	void SetupPlayer(int index, BasketPlayer basketPlayer)
	{
		PlayerController player = players[index];
		bool isTeamA = index < 2;
		player.ball = ball;
		player.gameManager = this;
		player.teammatePlayer = players[index ^ 1];
		player.originalMatchup = players[(index + 2) % 4];
		player.courtBasketID = isTeamA ? userCourtSide : -userCourtSide;
		player.basketController = player.courtBasketID > 0 ? rightBasket : leftBasket;
		player.playerID = index % 2 + 1;
		player.id = basketPlayer.currentIndex;
		player.playerIndicator = player.GetComponentInChildren<PlayerIndicator>();
		player.rating.basketPlayer = basketPlayer;
		player.statsTracker = (isTeamA ? teamAStats : teamBStats).AddPlayer(player, basketPlayer.currentIndex);
		player.Initialize();
		FaceSwapper face = player.GetComponentInChildren<FaceSwapper>();
		face.InitializeHeads(face.back, face.side, basketPlayer.frontHead, face.exp1, face.exp2);
		player.SetupControl(index == 0);
	}

	void SubscribeToBall()
	{
		ball.OnReadyForInbound += OnReadyForInbound;
		ball.OnRebound += OnRebound;
		ball.OnSteal += OnSteal;
		ball.OnBlock += OnBlock;
		ball.OnAttemptTwo += OnAttempt;
		ball.OnAttemptThree += OnAttempt;
		ball.OnScoreTwo += OnScoreTwo;
		ball.OnScoreThree += OnScoreThree;
		ball.OnDunking += OnAttempt;
		ball.OnShooting += OnShooting;
		ball.OnDunkSuccess += OnDunkSuccess;
		ball.OnAssist += OnAssist;
		ball.OnTurnover += OnTurnover;
		ball.OnJumpballTip += OnJumpballTip;
		ball.OnShotMissed += OnShotMissed;
	}

	#region Restarts

	/// <summary>
	/// Each player starts a step behind his jump-ball spot, so the walk-in reports him ready.
	/// </summary>
	void PlaceOnJumpBallSpots()
	{
		for (int i = 0; i < players.Length; i++)
		{
			PlayerController player = players[i];
			Vector3 spot = (player.playerID == 1 ? BSGameplaySettings.JUMPBALL_POSITION_1 : BSGameplaySettings.JUMPBALL_POSITION_2) * -player.courtBasketID;
			player.position = spot + Vector3.right * -player.courtBasketID * 0.5f;
			player.thisTransform.rotation = player.position.LookRotationY(player.basketController.fixedBasketPosition);
		}
	}

	void StartJumpBall()
	{
		phase = Phase.JumpBall;
		isPlay = false;
		ball.PrepJumpBall();
		ball.position = ball.jumpBallPosition;
		PlaceOnJumpBallSpots();
		readyPlayers.Clear();
		for (int i = 0; i < players.Length; i++)
		{
			players[i].onReadyTriggered = OnReadyForJumpBall;
			players[i].ChangeActionState(PlayerController.ActionStateID.Jumper);
		}
	}

	void OnReadyForJumpBall(PlayerController player)
	{
		readyPlayers.Add(player);
		if (readyPlayers.Count == players.Length)
		{
			ball.Jumpball();
			isPlay = true;
			phase = Phase.Playing;
		}
	}

	/// <summary>
	/// Later quarters start with an inbound by alternating possession: the team that lost the
	/// opening tip in the even quarters, the winner in the odd ones.
	/// </summary>
	void StartQuarterWithInbound()
	{
		bool isTeamA = (quarter % 2 == 0) != isTipWonByTeamA;
		int side = isTeamA ? userCourtSide : -userCourtSide;
		Vector3 spot = BSGameplaySettings.INBOUND_OFF_POSITION_1 * -side;
		spot.y = ball.ballRadius;
		ball.teamID = side;
		ball.ownerPlayer = null;
		ball.currentStatusID = BallController.StatusID.DeadBall;
		ball.position = spot;
		ball.ChangePosition(spot);
		PlaceOnJumpBallSpots();
		StartInbound();
	}

	void StartInbound()
	{
		phase = Phase.Inbound;
		isPlay = false;
		randomInbounder = Random.Range(1, 3);
		readyPlayers.Clear();
		for (int i = 0; i < players.Length; i++)
		{
			PlayerController player = players[i];
			player.ClearActionQueue();
			player.position = player.position.FloorPosition();
			player.onReadyTriggered = OnInboundPlayerReady;
			player.ChangeActionState(PlayerController.ActionStateID.Inbound);
		}
	}

	/// <summary>
	/// A player in place for the inbound; with all four, play goes on with the inbound pass.
	/// </summary>
	void OnInboundPlayerReady(PlayerController player)
	{
		readyPlayers.Add(player);
		if (readyPlayers.Count < players.Length)
		{
			return;
		}
		isPlay = true;
		phase = Phase.Playing;
		for (int i = 0; i < players.Length; i++)
		{
			PlayerController p = players[i];
			if (p.playerID == randomInbounder && p.isOffense())
			{
				p.ChangeActionState(PlayerController.ActionStateID.Pass);
			}
			else
			{
				p.ChangeActionState(p.mainActionStatedID);
			}
		}
	}

	/// <summary>
	/// After a basket, play runs on for a moment (dunk hangs, landings) before the inbound is set
	/// up; a basket after the buzzer ends the quarter instead.
	/// </summary>
	void OnReadyForInbound(PlayerController scorer)
	{
		if (phase == Phase.QuarterOver)
		{
			return;
		}
		if (timeRemaining <= 0f)
		{
			EndQuarter();
			return;
		}
		phase = Phase.Inbound;
		StartCoroutine(InboundAfter(1.5f));
	}

	IEnumerator InboundAfter(float delay)
	{
		yield return new WaitForSeconds(delay);
		if (phase == Phase.Inbound)
		{
			StartInbound();
		}
	}

	#endregion

	#region Clock

	void Update()
	{
		if (phase != Phase.Playing)
		{
			return;
		}
		if (timeRemaining > 0f)
		{
			timeRemaining -= Time.deltaTime;
			if (timeRemaining > 0f)
			{
				return;
			}
			timeRemaining = 0f;
		}
		// At the buzzer a shot, layup or dunk already under way is played out.
		BallController.StatusID status = ball.currentStatusID;
		if (status == BallController.StatusID.Shot || status == BallController.StatusID.Shooting || status == BallController.StatusID.Layup
			|| status == BallController.StatusID.Dunking || status == BallController.StatusID.AlleyPassed)
		{
			return;
		}
		EndQuarter();
	}

	/// <summary>
	/// Stops play, moves on the quarter count, shows the banner (the winner's after the last
	/// quarter) and then the quarter screen.
	/// </summary>
	void EndQuarter()
	{
		phase = Phase.QuarterOver;
		isPlay = false;
		quarter++;
		for (int i = 0; i < players.Length; i++)
		{
			players[i].ClearActionQueue();
			players[i].position = players[i].position.FloorPosition();
			players[i].ChangeActionState(PlayerController.ActionStateID.Idle);
		}
		if (IsMatchDecided())
		{
			TeamPlayerSelectionManager selection = TeamPlayerSelectionManager.Instance;
			bool isTeamAWinner = teamAStats.GetOverallScore() > teamBStats.GetOverallScore();
			endGame.ShowWinner((isTeamAWinner ? selection.Team1 : selection.Team2).logoLocation);
		}
		else
		{
			endGame.ShowEndQuarter();
		}
		StartCoroutine(ShowQuarterScreen(2f));
	}

	IEnumerator ShowQuarterScreen(float delay)
	{
		yield return new WaitForSeconds(delay);
		quarterScreen.gameObject.SetActive(true);
	}

	#endregion

	#region Ball events

	TeamStatsTracker TeamStats(PlayerController player)
	{
		return IsUser(player) ? teamAStats : teamBStats;
	}

	void Score(PlayerController player, int points)
	{
		TeamStats(player).AddScore(quarter, points);
		player.statsTracker.score += points;
		player.statsTracker.fieldGoalMade++;
		// The streak grows while the same side scores and restarts with the other side.
		if (momentumSide * player.courtBasketID > 0)
		{
			momentumSide += player.courtBasketID;
		}
		else
		{
			momentumSide = player.courtBasketID;
		}
		MomentumBarManager.OnBasketScored(player);
		player.basketController.EnableLightning(MomentumBarManager.IsTeamElectrified(player));
		// An electrified dunk is spent with the basket.
		player.electrifiedDunk = new ElectrifiedDunk();
	}

	void OnScoreTwo(PlayerController player)
	{
		Score(player, 2);
	}

	void OnScoreThree(PlayerController player)
	{
		player.statsTracker.threePointsScored++;
		player.taunt = PlayerController.TauntType.Win;
		Score(player, 3);
	}

	/// <summary>
	/// An electrified dunk scores its table value (3 from the three-point lane), a plain one 2.
	/// </summary>
	void OnDunkSuccess(PlayerController player)
	{
		int points = player.electrifiedDunk.isActive ? player.electrifiedDunk.scoreModifier : 2;
		player.statsTracker.dunksSuccess++;
		player.taunt = PlayerController.TauntType.Win;
		Score(player, points);
	}

	/// <summary>
	/// Two- and three-point tries and dunks, counted for the field-goal percentage.
	/// </summary>
	void OnAttempt(PlayerController player)
	{
		player.statsTracker.fieldGoalAttempt++;
	}

	void OnShooting(PlayerController player)
	{
	}

	void OnShotMissed(PlayerController player)
	{
	}

	/// <summary>
	/// The inbounder's pick-up of the dead ball also comes as a rebound; it is not counted.
	/// </summary>
	void OnRebound(PlayerController player)
	{
		if (ball.currentStatusID == BallController.StatusID.Inbound)
		{
			return;
		}
		player.statsTracker.reboundSuccess++;
	}

	void OnSteal(PlayerController player)
	{
		player.statsTracker.stealSuccess++;
	}

	void OnBlock(PlayerController player)
	{
		player.statsTracker.blockSuccess++;
		PlayerController shooter = ball.ownerPlayer;
		if (shooter != null)
		{
			shooter.electrifiedDunk = new ElectrifiedDunk();
		}
	}

	void OnAssist(PlayerController player)
	{
		player.statsTracker.assist++;
	}

	void OnTurnover(PlayerController player)
	{
	}

	void OnJumpballTip(PlayerController player)
	{
		isTipWonByTeamA = IsUser(player);
	}

	#endregion

	/// <summary>
	/// Called by the ball as a dunk scores: the camera cuts to the dunker.
	/// </summary>
	public void DunkSuccess()
	{
		cameraFollow.ChangeFocus(SimpleCameraFollow.FocusType.Dunk, 2f, ball.ownerPlayer);
	}

	/// <summary>
	/// Points of the team attacking on the courtBasketID side minus the other team's.
	/// </summary>
	public int GetPointDifferential(int courtBasketID)
	{
		int difference = teamAStats.GetOverallScore() - teamBStats.GetOverallScore();
		return courtBasketID == userCourtSide ? difference : -difference;
	}

	/// <summary>
	/// True for both players of the user's team, whichever of them the user controls.
	/// </summary>
	public bool IsUser(PlayerController player)
	{
		return player == players[0] || player == players[1];
	}

	/// <summary>
	/// Halftime: the teams change ends for the next quarters, keeping their momentum.
	/// </summary>
	public static void ChangeCourt()
	{
		userCourtSide = -userCourtSide;
		momentumSide = -momentumSide;
	}
}
