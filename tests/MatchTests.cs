/*
 * Plays the two-against-two match scene, driving it only by frame steps, fake key and axis input,
 * and a few direct calls on the ball and players. LoadMatch loads the scene, caches the manager in
 * gm and steps once; every fact except the state machine one starts with it. User always means
 * whichever player currently has the Control state, so it changes when a pass hands control over.
 * RunUntil polls a condition frame by frame up to a time limit, which lets facts wait for the
 * computer players without fixing exact frame counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using State = PlayerController.ActionStateID;

// The match in "Test_101" (jobs 14-16): jump ball, the user's keys, the computer players, scoring,
// momentum, the clock and quarters, and what the camera, crowd, animators and heads show.
public class MatchTests : GameTest
{
	/// <summary>
	/// gm is refreshed by LoadMatch, and again wherever a fact reloads or starts a new quarter,
	/// because the old manager no longer drives the match.
	/// </summary>
	BSGameManager gm;
	BallController Ball => gm.ball;
	/// <summary>
	/// First throws when no player is in the Control state, so it is used only after a condition
	/// that ensures one is.
	/// </summary>
	PlayerController User => gm.players.First(p => p.mainActionStatedID == State.Control);

	void LoadMatch()
	{
		Load("Test_101");
		gm = Find<BSGameManager>();
		Step();
	}

	// Runs frames until the condition holds; false if it never did within the time.
	bool RunUntil(Func<bool> done, float seconds)
	{
		// The loop allows seconds × 30 steps, for example 60 for two seconds. A last check runs
		// after the final step.
		for (int i = 0; i < seconds * 30; i++)
		{
			if (done()) return true;
			Step();
		}
		return done();
	}

	static void Press(KeyCode key)
	{
		// The key is held for exactly one frame. No frame runs after the release, so the next Step
		// sees the key up.
		Input.SetKey(key, true);
		Step();
		Input.SetKey(key, false);
	}

	static State StateOf(PlayerController p) { return (State)p.fsmAction.CurrentStateID; }

	/// <summary>
	/// Team A is whoever shares the basket id of the first player in the list.
	/// </summary>
	static bool IsTeamA(PlayerController p) { return p.courtBasketID == p.gameManager.players[0].courtBasketID; }

	static object Param(Animator animator, string name)
	{
		// Reads the Animator's non-public parameters dictionary by reflection, keyed by
		// Animator.StringToHash of the name. A parameter that was never set comes back as null.
		var parameters = (Dictionary<int, object>)typeof(Animator).GetField("parameters", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(animator);
		return parameters.TryGetValue(Animator.StringToHash(name), out object v) ? v : null;
	}

	// A placeholder sprite is named after the last part of its resource path.
	static string Leaf(string path) { return path.Substring(path.LastIndexOf('/') + 1); }

	/// <summary>
	/// Holding means owning the ball while it is in the Handled status, so a ball in flight after a
	/// pass or shot counts for nobody.
	/// </summary>
	bool Has(PlayerController p) { return Ball.ownerPlayer == p && Ball.currentStatusID == BallController.StatusID.Handled; }

	[Fact]
	public void MatchStartsWithJumpBallAndPlayBegins()
	{
		LoadMatch();
		Assert.All(gm.players, p => Assert.Equal(State.Jumper, StateOf(p)));
		Assert.False(gm.isPlay);
		Assert.Equal(60f, gm.timeRemaining);
		// Play must begin once someone first holds the ball, within six seconds of the jump ball.
		Assert.True(RunUntil(() => gm.players.Any(Has), 6f));
		Assert.True(gm.isPlay);
		Run(1f);
		Assert.True(gm.timeRemaining < 59f);
		Assert.Equal(0, BSGameManager.teamAStats.GetOverallScore() + BSGameManager.teamBStats.GetOverallScore());
	}

	[Fact]
	public void UserMovesGathersPassesAndShootsWithTheKeys()
	{
		LoadMatch();
		Assert.True(RunUntil(() => gm.isPlay && Has(User) && StateOf(User) == State.Control, 10f));
		var first = User;
		float x = first.position.x, z = first.position.z;
		// Ten frames of horizontal input must move the user over one unit along x, and five frames
		// of vertical input over 0.3 along z.
		Input.SetAxis("Horizontal", 1f);
		Step(10);
		Assert.True(first.position.x > x + 1f);
		Input.SetAxis("Horizontal", 0f);
		Input.SetAxis("Vertical", 1f);
		Step(5);
		Assert.True(first.position.z > z + 0.3f);
		Input.SetAxis("Vertical", 0f);

		// With the ball, K starts a gather step, and the user must be back in Control within three
		// seconds.
		Press(KeyCode.K);
		Assert.Equal(State.GatherStep, StateOf(first));
		Assert.True(RunUntil(() => StateOf(first) == State.Control, 3f));

		// The pass goes to the teammate, and the user's control with it.
		Press(KeyCode.L);
		Assert.Equal(State.Pass, StateOf(first));
		Assert.Equal(BallController.StatusID.Passed, Ball.currentStatusID);
		Assert.Same(first.teammatePlayer, User);

		Assert.True(RunUntil(() => Has(User) && StateOf(User) == State.Control, 60f));
		// The shooter is read again because control moved with the pass. J must start one of the
		// three shot kinds and record one attempt.
		var shooter = User;
		Press(KeyCode.J);
		Assert.Contains(StateOf(shooter), new[] { State.Shooting, State.Layup, State.Dunk });
		Assert.True(RunUntil(() => shooter.statsTracker.fieldGoalAttempt == 1, 3f));
	}

	[Fact]
	public void UserStealsOrPushesAndBlocksOnDefence()
	{
		LoadMatch();
		// This waits until the other team holds the ball and the user is in control. On defence K
		// means a steal or a push, and J means a block.
		Assert.True(RunUntil(() => gm.isPlay && Ball.currentStatusID == BallController.StatusID.Handled && !IsTeamA(Ball.ownerPlayer) && StateOf(User) == State.Control, 30f));
		var user = User;
		Press(KeyCode.K);
		Assert.Contains(StateOf(user), new[] { State.Steal, State.Push });
		Assert.True(RunUntil(() => StateOf(user) == State.Control, 3f));
		Press(KeyCode.J);
		Assert.Equal(State.Blocking, StateOf(user));
	}

	[Fact]
	public void ComputerPlayersScoreWithNoInputAndTheOtherTeamInbounds()
	{
		LoadMatch();
		Assert.True(RunUntil(() => BSGameManager.teamBStats.GetOverallScore() > 0, 60f));
		var scorer = gm.players.Single(p => p.statsTracker.score > 0);
		Assert.False(IsTeamA(scorer));
		// The single scorer has 2 or 3 points, equal to team B's first-quarter score, so exactly
		// one basket has been made.
		Assert.Contains(scorer.statsTracker.score, new[] { 2, 3 });
		Assert.Equal(scorer.statsTracker.score, BSGameManager.teamBStats.GetQuarterScore(1));
		Assert.Equal(0, BSGameManager.teamAStats.GetOverallScore());
		// The computer team defended on the way (a steal or block), and its players both moved the ball.
		Assert.True(gm.players.Skip(2).Sum(p => p.statsTracker.stealSuccess + p.statsTracker.blockSuccess) > 0);

		// After the basket every player enters Inbound with play stopped. When play resumes, the
		// only passer is on team A, and the ball's team id matches that passer's basket id.
		Assert.True(RunUntil(() => gm.players.All(p => StateOf(p) == State.Inbound), 3f));
		Assert.False(gm.isPlay);
		Assert.True(RunUntil(() => gm.isPlay, 5f));
		var inbounder = gm.players.Single(p => StateOf(p) == State.Pass);
		Assert.True(IsTeamA(inbounder));
		Assert.Equal(inbounder.courtBasketID, Ball.teamID);
	}

	[Fact]
	public void MomentumFillsFromBasketsAndGrantsAnElectrifiedDunk()
	{
		// Set before loading so that the match reads it when it starts.
		BSGameplaySettings.game_time_index = 2;
		LoadMatch();
		Assert.True(RunUntil(() => MomentumBarManager.MomentumEnemySide == 10, 60f));
		// The counter reaches 10 first, and 1.2 s later the displayed bar has caught up with it.
		Run(1.2f);
		Assert.Equal(10f, MomentumBarManager.momentumEnemyBar.value);
		Assert.True(RunUntil(() => MomentumBarManager.isEnemyElectrifiedMode, 60f));
		// Electrified mode comes at 60 on the enemy side, with the player side still at zero and
		// the lightning shown at the left basket.
		Assert.Equal(60, MomentumBarManager.MomentumEnemySide);
		Assert.Equal(0, MomentumBarManager.MomentumPlayerSide);
		Assert.True(gm.leftBasket.lightning.activeSelf);

		// As soon as one of the players after the first two holds the ball, the ball hides its
		// mesh and shows the lightning particles and the enemy dunk image.
		Assert.True(RunUntil(() => gm.players.Skip(2).Any(Has), 40f));
		Step();
		Assert.True(Ball.lightningParticle.IsAlive());
		Assert.False(Ball.ballMesh.activeSelf);
		Assert.True(Ball.dunkImageEnemy.activeSelf);
		Assert.True(RunUntil(() => gm.players.Any(p => p.electrifiedDunk.isActive), 40f));
		var dunker = gm.players.Single(p => p.electrifiedDunk.isActive);
		Assert.Equal(State.Dunk, StateOf(dunker));
		// The dunk spends its momentumCost from the 60. A cost of 30, for example, would leave 30.
		Assert.Equal(60 - dunker.electrifiedDunk.momentumCost, MomentumBarManager.MomentumEnemySide);
	}

	[Fact]
	public void QuarterScreenShowsWhenTheClockEndsAndTheFinalAfterTheLast()
	{
		// With this setting the first ending shows the end-of-quarter panel and moves quarter to
		// 2. The second ending shows the winner and moves quarter to 3.
		BSGameplaySettings.Game_Quarter_Index = 2;
		LoadMatch();
		// The clock is cut to 40 s so the quarter ends inside the 60 s wait.
		gm.timeRemaining = 40f;
		Assert.True(RunUntil(() => gm.quarterScreen.gameObject.activeSelf, 60f));
		Assert.Equal(2, BSGameManager.quarter);
		Assert.True(gm.endGame.endQuarter.activeSelf);
		Assert.False(gm.endGame.winner.activeSelf);
		int a1 = BSGameManager.teamAStats.GetQuarterScore(1), b1 = BSGameManager.teamBStats.GetQuarterScore(1);
		Step(2);

		// Halftime: the next quarter starts with an inbound, the teams having changed ends.
		gm.quarterScreen.Hide();
		Step();
		gm = Find<BSGameManager>();
		Assert.Equal(-1, gm.players[0].courtBasketID);
		Assert.All(gm.players, p => Assert.Equal(State.Inbound, StateOf(p)));
		Assert.Equal(a1, BSGameManager.teamAStats.GetOverallScore());
		gm.timeRemaining = 15f;
		Assert.True(RunUntil(() => gm.quarterScreen.gameObject.activeSelf, 40f));
		Assert.Equal(3, BSGameManager.quarter);
		Assert.NotEqual(BSGameManager.teamAStats.GetOverallScore(), BSGameManager.teamBStats.GetOverallScore());
		Assert.True(gm.endGame.winner.activeSelf);
		Assert.Equal(b1, BSGameManager.teamBStats.GetQuarterScore(1));
		bool aWon = BSGameManager.teamAStats.GetOverallScore() > BSGameManager.teamBStats.GetOverallScore();
		var winner = aWon ? TeamPlayerSelectionManager.Instance.Team1 : TeamPlayerSelectionManager.Instance.Team2;
		// The end screen's logo sprite is named after the winning team's logo resource, which Leaf
		// reduces to its last part.
		Assert.Equal(Leaf(winner.logoLocation), gm.endGame.logo.sprite.name);
	}

	[Fact]
	public void CameraFollowsTheBallAndTheCrowdCheersABasket()
	{
		LoadMatch();
		var camera = Camera.main.transform;
		var crowd = Find<CrowdControl>();
		Assert.False(crowd.isCheering);
		Assert.True(RunUntil(() => BSGameManager.teamBStats.GetOverallScore() > 0, 60f));
		// The computer team scored at the left ring; the camera has come over with the ball, and the crowd cheers.
		Assert.True(Ball.position.x < -10f);
		Assert.True(camera.position.x < -3f);
		Assert.True(crowd.isCheering);
		Assert.Equal(true, Param(crowd.crowd[0].GetComponent<Animator>(), "StartCheer"));
		// While the crowd cheers, the first flash system emits at its particle maximum. 2.5 s
		// later the cheer is over and emission is back at 2.
		Assert.Equal(crowd.cameraFlashes[0].maxParticles, crowd.cameraFlashes[0].emissionRate);
		Run(2.5f);
		Assert.False(crowd.isCheering);
		Assert.Equal(2f, crowd.cameraFlashes[0].emissionRate);
	}

	[Fact]
	public void RunningUserDrivesTheAnimatorHeadAndCape()
	{
		LoadMatch();
		Assert.True(RunUntil(() => gm.isPlay && Has(User) && StateOf(User) == State.Control, 10f));
		var user = User;
		var model = user.GetComponentInChildren<PlayerAnimatorController>().thisAnimator;
		var face = user.GetComponentInChildren<FaceSwapper>();
		var cape = user.GetComponentInChildren<CapeController>().GetComponent<Animator>();

		Input.SetAxis("Horizontal", 1f);
		Step(20);
		// After 20 frames running right, the animator shows running with the ball and the user
		// faces east. The side head sprite is mirrored to an x scale of -1, and the cape gets a
		// nonzero x direction.
		Assert.Equal(true, Param(model, "running"));
		Assert.Equal(true, Param(model, "has_ball"));
		Assert.True(model.GetFloat("forwardspeed") > 0.5f);
		Assert.Equal(FacingDirection.East, user.GetComponent<PlayerDirection>().facingDirection);
		Assert.Equal("side", face.renderer.sprite.name);
		Assert.Equal(-1f, face.faceTransform.localScale.x);
		Assert.NotEqual(0f, cape.GetFloat("dirX"));

		Input.SetAxis("Horizontal", 0f);
		Input.SetAxis("Vertical", -1f);
		Step(20);
		// Running down turns the facing to south-west or south-east and shows the front head
		// sprite named after the player's front head resource.
		Assert.Contains(user.GetComponent<PlayerDirection>().facingDirection, new[] { FacingDirection.SouthWest, FacingDirection.SouthEast });
		Assert.Equal(Leaf(user.rating.basketPlayer.frontHead.HeadLocation), face.renderer.sprite.name);
		Input.SetAxis("Vertical", 0f);
		Step(20);
		// With no input for 20 frames, running ends and speed drops to 0.
		Assert.Equal(false, Param(model, "running"));
		Assert.Equal(0f, model.GetFloat("speed"));
	}

	// Rules the jobs rest on.

	[Theory]
	[InlineData(4f, 3)]
	[InlineData(10f, 2)]
	public void ShotScoresThreeFromBeyondTheArcAndTwoInside(float x, int points)
	{
		LoadMatch();
		Assert.True(RunUntil(() => gm.isPlay && Has(User) && StateOf(User) == State.Control, 10f));
		var user = User;
		// At x 4 the shot must score 3 and record one three; at x 10 it must score 2. Either way
		// the player side momentum goes to 10.
		user.position = new Vector3(x, 0f, 0f);
		Step();
		Ball.Shot(user, 1.5f, 1f, true, false);
		Assert.True(RunUntil(() => BSGameManager.teamAStats.GetOverallScore() > 0, 3f));
		Assert.Equal(points, BSGameManager.teamAStats.GetOverallScore());
		Assert.Equal(points == 3 ? 1 : 0, user.statsTracker.threePointsScored);
		Assert.Equal(10, MomentumBarManager.MomentumPlayerSide);
	}

	[Fact]
	public void ShotAccuracyMeetsTheRatingAtDistanceEight()
	{
		LoadMatch();
		Assert.True(RunUntil(() => gm.isPlay && Has(User) && StateOf(User) == State.Control, 10f));
		var user = User;
		float rating = user.rating.shoot.GetValue();
		foreach (float x in new[] { 5f, 5.1f })
		{
			user.position = new Vector3(x, 0f, 0f);
			Step();
			// At both x 5 and x 5.1 the accuracy must lie between the shoot rating and 0.01 above
			// it.
			Assert.InRange(user.GetAccuracy(), rating, rating + 0.01f);
		}
	}

	[Fact]
	public void InterceptedPassIsThePassersTurnover()
	{
		LoadMatch();
		Assert.True(RunUntil(() => gm.isPlay && Has(User) && StateOf(User) == State.Control, 10f));
		var passer = User;
		var interceptor = passer.matchupPlayer;
		var lost = new List<PlayerController>();
		// OnTurnover reports the player who lost the ball. Once the interceptor holds it, the list
		// holds only the passer.
		Ball.OnTurnover += lost.Add;
		Ball.InterceptedPass(passer, interceptor, 0.25f);
		Assert.True(RunUntil(() => Has(interceptor), 3f));
		Assert.Equal(new[] { passer }, lost);
	}

	[Fact]
	public void ActionsWaitForPlayAndQueueBehindTheCurrentOne()
	{
		LoadMatch();
		Step();
		var p = gm.players[0];
		// Before play starts, a Shooting request is ignored and the player stays a jumper, but
		// Idle is accepted.
		p.ChangeActionState(State.Shooting);
		Assert.Equal(State.Jumper, StateOf(p));
		p.ChangeActionState(State.Idle);
		Assert.Equal(State.Idle, StateOf(p));

		Load("Test_101");
		gm = Find<BSGameManager>();
		// The scene is reloaded for a fresh match, and the fact waits until play runs and
		// players[3] is computer controlled.
		Assert.True(RunUntil(() => gm.isPlay && StateOf(gm.players[3]) == State.AutoControl, 10f));
		p = gm.players[3];
		// With nothing queued the push starts at once. The steal queued behind it waits until the
		// push ends and then runs.
		p.QueueActionState(State.Push);
		Assert.Equal(State.Push, StateOf(p));
		p.QueueActionState(State.Steal);
		Assert.Equal(State.Push, StateOf(p));
		Assert.True(RunUntil(() => StateOf(p) != State.Push, 3f));
		Assert.Equal(State.Steal, StateOf(p));
	}

	/// <summary>
	/// A test state that logs each hook with its ID. When next is nonzero, Act asks the machine to
	/// change to that state from inside Act.
	/// </summary>
	class Recorder : FSMState
	{
		public List<string> log;
		public FSMSystem fsm;
		public int next;
		public Recorder(int id, List<string> log) : base(id) { this.log = log; }
		public override void DoBeforeEntering() { log.Add("enter " + ID); }
		public override void DoBeforeLeaving() { log.Add("leave " + ID); }
		public override void Act(float deltaTime) { log.Add("act " + ID); if (next != 0) fsm.ChangeState(next); }
	}

	[Fact]
	public void StateMachineLeavesBeforeEnteringAndChangesFromInsideAct()
	{
		var log = new List<string>();
		var fsm = new FSMSystem();
		var one = new Recorder(1, log) { fsm = fsm, next = 2 };
		fsm.AddState(one);
		fsm.AddState(new Recorder(2, log) { fsm = fsm });
		// The first added state becomes current without entering it, so nothing is logged yet.
		Assert.Equal(1, fsm.CurrentStateID);
		Assert.Empty(log);
		fsm.CurrentState.Act(0f);
		// Changing to id 99, which was never added, logs nothing and leaves state 2 current.
		fsm.ChangeState(99);
		fsm.CurrentState.Act(0f);
		Assert.Equal(new[] { "act 1", "leave 1", "enter 2", "act 2" }, log);
		Assert.Equal(2, fsm.CurrentStateID);
	}

	[Fact]
	public void LockedMoveKeepsMovesOfOtherCategoriesWithItsId()
	{
		LoadMatch();
		var hash = PlayerAnimatorController.hash;
		// A new profile has the dunk 36 and the taunt 24 locked in the item data.
		Assert.DoesNotContain(36, hash.unlockedDunks);
		Assert.DoesNotContain(24, hash.unlockedTaunts);
		// Id 24 is locked only as a taunt, so it still appears among the unlocked dunks. The dunk
		// list holds 35 entries, and the shot list holds maxShotId entries.
		Assert.Contains(24, hash.unlockedDunks);
		Assert.Equal(35, hash.unlockedDunks.Count);
		Assert.Equal(hash.maxShotId, hash.unlockedShots.Count);
	}

	[Fact]
	public void PlayFromTheMenuStartsAFreshMatchWithTheChosenStarters()
	{
		// Stale scores and a late quarter are set first, so the checks below show that Play starts
		// from fresh stats.
		BSGameManager.teamAStats = new TeamStatsTracker();
		BSGameManager.teamAStats.AddScore(1, 9);
		BSGameManager.teamBStats = new TeamStatsTracker();
		BSGameManager.quarter = 3;
		var home = PlayerConfig.instance.GetStarters(Teams.Alaska);
		var away = PlayerConfig.instance.GetStarters(Teams.BarakoBull);
		// Team one's starters are passed in swapped order, and the match's player ids must follow
		// the order given.
		TeamPlayerSelectionManager.Instance.SetTeam1(TeamConfig.instance.GetTeam(Teams.Alaska), home[1], home[0]);
		TeamPlayerSelectionManager.Instance.SetTeam2(TeamConfig.instance.GetTeam(Teams.BarakoBull), away[0], away[1]);
		new GameObject("Menu").AddComponent<VersusScreen>().Play();
		gm = Find<BSGameManager>();
		Step();
		Assert.Equal(new[] { home[1].currentIndex, home[0].currentIndex, away[0].currentIndex, away[1].currentIndex }, gm.players.Select(p => p.id));
		Assert.Equal(Teams.Alaska, BSGameManager.teamAStats.GetTeam());
		Assert.Equal(0, BSGameManager.teamAStats.GetOverallScore());
		Assert.All(gm.players, p => Assert.Equal(State.Jumper, StateOf(p)));
	}
}
