/*
 * Builds the whole match scene under an inactive root and activates it last, so every component's
 * fields are wired before it wakes. The ball comes first because the camera follow, game manager
 * and crowd all reference it. The game manager then receives two baskets, four players, the
 * end-game panel and the quarter screen from BuildQuarterScreen. The momentum, crowd, settings and
 * ad-board parts hang off the same root, and each helper below returns one configured part.
 */
using UnityEngine;
using UnityEngine.UI;

// "Test_101": the match (game manager, four players, ball, baskets, camera, crowd, momentum bars, quarter screen, settings).
public static partial class MatchScene
{
	public static void Build()
	{
		var root = SceneKit.Obj("Test_101", null, false);
		var t = root.transform;
		SceneKit.Add<BSSoundManager>("SoundManager", t);

		var ball = SceneKit.Add<BallController>("Ball", t);
		ball.ballMesh = SceneKit.Obj("Mesh", ball.transform);
		ball.lightningParticle = SceneKit.Add<ParticleSystem>("Lightning", ball.transform);
		ball.ballOrbParticle = SceneKit.Add<ParticleSystem>("Orb", ball.transform);
		// The dunk images are children of the root, not of the ball, so they do not move with it.
		ball.dunkImage = SceneKit.Obj("DunkImage", t, false);
		ball.dunkImageEnemy = SceneKit.Obj("DunkImageEnemy", t, false);

		var camera = SceneKit.Add<Camera>("Main Camera", t);
		// The MainCamera tag is what lets Camera.main find this camera.
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 8f, -14f);
		var follow = camera.gameObject.AddComponent<SimpleCameraFollow>();
		follow.targetTransform = ball.transform;

		var gm = SceneKit.Add<BSGameManager>("GameManager", t);
		gm.ball = ball;
		// The rings sit at x = 13 and x = -13, mirrored about the court's centre.
		gm.rightBasket = Basket("RightRing", 13f, t);
		gm.leftBasket = Basket("LeftRing", -13f, t);
		gm.cameraFollow = follow;
		for (int i = 0; i < 4; i++) gm.players[i] = Player("Player" + (i + 1), t);

		var momentum = SceneKit.Add<MomentumBarManager>("MomentumBarManager", t);
		momentum.gameManager = gm;
		// The field names are passed as strings to SceneKit.SetField, so they must match
		// MomentumBarManager's fields exactly. Each side gets ten inactive indicators.
		SceneKit.SetField(momentum, "playerMomentumIndicators", Indicators("PlayerMomentumIndicators", t));
		SceneKit.SetField(momentum, "enemyMomentumIndicators", Indicators("EnemyMomentumIndicators", t));
		var bars = SceneKit.Obj("MomentumBars", t);
		MomentumBar("PlayerMomentumBar", bars.transform);
		MomentumBar("EnemyMomentumBar", bars.transform);
		bars.AddComponent<MomentumBarHolder>();

		var crowd = SceneKit.Add<CrowdControl>("Crowd", t);
		crowd.ball = ball;
		crowd.crowd = new GameObject[2];
		// The fan count follows the array length: two Animator objects named Fan0 and Fan1.
		for (int i = 0; i < crowd.crowd.Length; i++) crowd.crowd[i] = SceneKit.Add<Animator>("Fan" + i, crowd.transform).gameObject;
		crowd.cameraFlashes = new[] { SceneKit.Add<ParticleSystem>("CameraFlashes", crowd.transform) };

		var endGame = SceneKit.Add<EndGame>("EndGame", t);
		endGame.gameObject.AddComponent<Animator>();
		endGame.endQuarter = SceneKit.Obj("EndQuarter", endGame.transform, false);
		endGame.winner = SceneKit.Obj("Winner", endGame.transform, false);
		endGame.panel = SceneKit.Add<Animator>("Panel", endGame.transform);
		// The logo is a child of winner, so it is hidden whenever winner is inactive.
		endGame.logo = SceneKit.Add<Image>("Logo", endGame.winner.transform);
		gm.endGame = endGame;

		gm.quarterScreen = BuildQuarterScreen(t);
		// The in-game settings: the menu's panel in its in-game form, opened by the pause button; Exit goes back to the menu.
		var settings = MenuScene.BuildSettings(t);
		// BuildSettings sets isPregamePanel to true, so it is cleared here before isIngamePanel is
		// set.
		settings.isPregamePanel = false;
		settings.isIngamePanel = true;
		settings.exitEvent = MenuScene.Event(() => SceneLoader.LoadScene("ScreenTest"));
		SceneKit.Button("Pause", t, () => SettingsPanel.Show(true));
		BuildAdBoards(t);
		root.SetActive(true);
	}

	static BasketController Basket(string name, float x, Transform parent)
	{
		var basket = SceneKit.Add<BasketController>(name, parent);
		basket.transform.position = new Vector3(x, 3.05f, 0f);
		basket.basketTransform = basket.transform;
		basket.boardEdgeTransform = SceneKit.Obj("BoardEdge", basket.transform).transform;
		// The edge is pushed outward from centre court. The right ring's edge ends at x = 13.4 and
		// the left ring's at x = -13.4.
		basket.boardEdgeTransform.localPosition = new Vector3(x > 0f ? 0.4f : -0.4f, 0f, 0f);
		basket.animator = basket.gameObject.AddComponent<Animator>();
		basket.lightning = SceneKit.Obj("Lightning", basket.transform, false);
		return basket;
	}

	// Player/Model (animator, cape), Player/HeadRoot/Pivot/Face (face swapper), hands and the floor indicator.
	static PlayerController Player(string name, Transform parent)
	{
		var go = SceneKit.Obj(name, parent);
		var model = SceneKit.Add<Animator>("Model", go.transform);
		model.gameObject.AddComponent<PlayerAnimatorController>();
		var cape = SceneKit.Add<Animator>("Cape", model.transform);
		cape.transform.localPosition = new Vector3(0f, 1.4f, -0.2f);
		cape.gameObject.AddComponent<CapeController>();

		// The nesting runs HeadRoot, then Pivot, then Face, so moving or rotating Pivot carries
		// the face sprite with it.
		var face = SceneKit.Add<FaceSwapper>("Face", SceneKit.Obj("Pivot", SceneKit.Obj("HeadRoot", go.transform).transform).transform);
		face.faceTransform = face.transform;
		face.renderer = face.gameObject.AddComponent<SpriteRenderer>();
		face.back = new Head { HeadLocation = "Heads/back" };
		face.side = new Head { HeadLocation = "Heads/side" };
		face.front = new Head { HeadLocation = "Heads/front" };
		face.exp1 = new Head { HeadLocation = "Heads/expression1" };
		face.exp2 = new Head { HeadLocation = "Heads/expression2" };
		// PlayerDirection lives on the player root, not on the face; the face swapper only holds a
		// reference to it.
		face.direction = go.AddComponent<PlayerDirection>();

		var player = go.AddComponent<PlayerController>();
		player.jumpCurve = new AnimationCurve();
		// The jump curve has two keys, from 0 at time 0 to 1 at time 1.
		player.jumpCurve.AddKey(0f, 0f);
		player.jumpCurve.AddKey(1f, 1f);
		player.rightHandTransform = SceneKit.Obj("RightHand", go.transform).transform;
		player.rightHandTransform.localPosition = new Vector3(0.3f, 1.2f, 0.2f);
		player.leftHandTransform = SceneKit.Obj("LeftHand", go.transform).transform;
		// The hands mirror each other in x, +0.3 right and -0.3 left, at the same height and
		// depth.
		player.leftHandTransform.localPosition = new Vector3(-0.3f, 1.2f, 0.2f);

		var indicator = SceneKit.Add<PlayerIndicator>("Indicator", go.transform);
		indicator.userIndicator = SceneKit.Obj("UserRing", indicator.transform);
		indicator.accuracyIndicator = SceneKit.Add<Image>("Accuracy", indicator.transform);
		return player;
	}

	static GameObject[] Indicators(string name, Transform parent)
	{
		var holder = SceneKit.Obj(name, parent);
		var indicators = new GameObject[10];
		// Every indicator starts inactive, and the manager receives them in order, Indicator0 to
		// Indicator9.
		for (int i = 0; i < indicators.Length; i++) indicators[i] = SceneKit.Obj("Indicator" + i, holder.transform, false);
		return indicators;
	}

	static void MomentumBar(string name, Transform parent)
	{
		var slider = SceneKit.Add<Slider>(name, parent);
		slider.gameObject.AddComponent<RectTransform>();
		// Momentum bars run from the slider's default minimum of 0 up to 60.
		slider.maxValue = 60f;
		SceneKit.Add<Image>("Fill", slider.transform).gameObject.AddComponent<RectTransform>();
	}
}
