/*
 * Builds the match's between-periods UI under the given root: the modal, a 3D avatar lineup with
 * its own camera, and an inactive QuarterScreen. The QuarterScreen holds a quarter recap, a
 * halftime/final recap and a substitution picker. Each recap panel gets an Animator stored on the
 * screen, its labels and images are created as children and assigned one by one, and its buttons
 * call back into QuarterScreen. The screen is returned for the caller to store.
 */
using UnityEngine;
using UnityEngine.UI;

// The quarter screen inside "Test_101" (inactive until the clock ends), the 3D lineup it shows and the scene's modal.
public static partial class MatchScene
{
	static QuarterScreen BuildQuarterScreen(Transform root)
	{
		SceneKit.Modal(root);

		// The lineup is created with false and activated only after its camera and four avatars
		// are assigned.
		var lineupGo = SceneKit.Obj("AvatarLineup", root, false);
		var lineup = lineupGo.AddComponent<AvatarLineup>();
		lineup.lineupCamera = SceneKit.Add<Camera>("LineupCamera", lineupGo.transform).gameObject;
		lineup.avatars = new AvatarLoader[4];
		for (int i = 0; i < 4; i++) lineup.avatars[i] = SceneKit.Avatar("Avatar" + (i + 1), lineupGo.transform, false);
		lineupGo.SetActive(true);

		var go = SceneKit.Obj("QuarterScreen", root, false);
		var t = go.transform;
		var screen = go.AddComponent<QuarterScreen>();

		var quarter = SceneKit.Add<QuarterRecap>("QuarterPanel", t);
		// The Animator sits on the recap's own object. QuarterScreen keeps the Animator as
		// quarterPanel and keeps the QuarterRecap component separately as quarterRecap.
		screen.quarterPanel = quarter.gameObject.AddComponent<Animator>();
		var qt = quarter.transform;
		quarter.homeLogo = SceneKit.Add<Image>("HomeLogo", qt);
		quarter.awayLogo = SceneKit.Add<Image>("AwayLogo", qt);
		quarter.HomeScore = SceneKit.Label("HomeScore", qt);
		quarter.AwayText = SceneKit.Label("AwayScore", qt);
		quarter.homePlayer1Text = SceneKit.Label("HomePlayer1", qt);
		quarter.homePlayer2Text = SceneKit.Label("HomePlayer2", qt);
		quarter.awayPlayer1Text = SceneKit.Label("AwayPlayer1", qt);
		quarter.awayPlayer2Text = SceneKit.Label("AwayPlayer2", qt);
		quarter.quarterText = SceneKit.Label("Quarter", qt);
		SceneKit.Button("Continue", qt, screen.Hide);
		SceneKit.Button("Roster", qt, screen.ShowPlayerRoster);
		screen.quarterRecap = quarter;

		var half = SceneKit.Add<HalfTimeFinalRecap>("HalftimePanel", t);
		screen.halftimePanel = half.gameObject.AddComponent<Animator>();
		var ht = half.transform;
		half.homeLogo = SceneKit.Add<Image>("HomeLogo", ht);
		half.awayLogo = SceneKit.Add<Image>("AwayLogo", ht);
		half.homeMVP = SceneKit.Add<Image>("HomeMVP", ht);
		half.awayMVP = SceneKit.Add<Image>("AwayMVP", ht);
		half.homeScore = SceneKit.Label("HomeScore", ht);
		half.awayScore = SceneKit.Label("AwayScore", ht);
		half.homeName = SceneKit.Label("HomeName", ht);
		half.awayName = SceneKit.Label("AwayName", ht);
		half.homeTotalScore = SceneKit.Label("HomeTotal", ht);
		half.awayTotalScore = SceneKit.Label("AwayTotal", ht);
		half.homeQuarterScores = new Text[4];
		half.awayQuarterScores = new Text[4];
		// Index i holds quarter i+1, so HomeQ1 is homeQuarterScores[0] and AwayQ4 is
		// awayQuarterScores[3].
		for (int i = 0; i < 4; i++)
		{
			half.homeQuarterScores[i] = SceneKit.Label("HomeQ" + (i + 1), ht);
			half.awayQuarterScores[i] = SceneKit.Label("AwayQ" + (i + 1), ht);
		}
		half.HalftimeLogo = SceneKit.Obj("HalftimeLogo", ht, false);
		half.FinalLogo = SceneKit.Obj("FinalLogo", ht, false);
		half.homePlayerName = SceneKit.Label("HomeMVPName", ht);
		half.homeFGs = SceneKit.Label("HomeFG", ht);
		half.home3pts = SceneKit.Label("Home3PT", ht);
		half.homeDunks = SceneKit.Label("HomeDunks", ht);
		half.homePTS = SceneKit.Label("HomePTS", ht);
		half.homeAssist = SceneKit.Label("HomeAST", ht);
		half.homeSteal = SceneKit.Label("HomeSTL", ht);
		half.homeBlocks = SceneKit.Label("HomeBLK", ht);
		half.homeRebound = SceneKit.Label("HomeREB", ht);
		half.awayPlayerName = SceneKit.Label("AwayMVPName", ht);
		half.awayFGs = SceneKit.Label("AwayFG", ht);
		half.away3pts = SceneKit.Label("Away3PT", ht);
		half.awayDunks = SceneKit.Label("AwayDunks", ht);
		half.awayPTS = SceneKit.Label("AwayPTS", ht);
		half.awayAssist = SceneKit.Label("AwayAST", ht);
		half.awaySteal = SceneKit.Label("AwaySTL", ht);
		half.awayBlocks = SceneKit.Label("AwayBLK", ht);
		half.awayRebound = SceneKit.Label("AwayREB", ht);
		SceneKit.Button("Continue", ht, screen.HalfTimeFinalHide);
		// Only the Share button is kept on the screen, as FBButton; the Continue buttons are
		// reached only through their listeners.
		screen.FBButton = SceneKit.Button("Share", ht, screen.ShareOnFacebook);
		screen.halftimefinalrecap = half;

		// The same roster picker serves all four substitute portraits through their controller
		// field.
		screen.playerRosterController = SceneKit.RosterPicker(t);
		var subs = SceneKit.Obj("ChooseSubs", t, false);
		var players = new QUAVITIATeamPlayer[4];
		for (int i = 0; i < 4; i++)
		{
			var portrait = SceneKit.Add<QUAVITIATeamPlayer>("Player" + (i + 1), subs.transform);
			// teamPlayer numbers run 1 to 4 while the array index runs 0 to 3.
			portrait.teamPlayer = i + 1;
			portrait.controller = screen.playerRosterController;
			portrait.txtName = SceneKit.Label("Name", portrait.transform);
			portrait.gameObject.AddComponent<Button>().onClick.AddListener(portrait.Clicked);
			players[i] = portrait;
		}
		// i ^ 1 pairs each portrait with its teammate, 0 with 1 and 2 with 3. So player1 and
		// player2 point at each other, and so do player3 and player4.
		for (int i = 0; i < 4; i++) players[i].otherPortrait = players[i ^ 1];
		screen.player1 = players[0];
		screen.player2 = players[1];
		screen.player3 = players[2];
		screen.player4 = players[3];
		SceneKit.Button("Back", subs.transform, screen.HidePlayerRoster);
		// ChooseSubs was created with false. The Roster and Back buttons call ShowPlayerRoster and
		// HidePlayerRoster on the same screen.
		screen.ChooseSubs = subs;
		return screen;
	}
}
