/*
 * Checks the small UI helpers and the transparent screenshot capture through the test harness.
 * Each fact builds objects with SceneKit, usually inactive so that fields can be wired before the
 * helper's enable or start code runs. It then toggles activity, invokes buttons or callbacks, or
 * advances the clock with Step and Run, and asserts on what the helper changed. The time-based
 * decorations are sampled at fixed points in one continuous run, so the waits add up from one
 * check to the next.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

// Jobs 26-27: the UI helpers, each on an object made as a scene would hold it, and the screenshot capture.
public class HelpersTests : GameTest
{
	/// <summary>
	/// Short wrapper over SceneKit.Obj; objects are active unless asked otherwise.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, bool active = true) { return SceneKit.Obj(name, parent, active); }

	[Fact]
	public void ShowAndHideHelpers()
	{
		var a = Obj("A", null, false);
		var b = Obj("B", null, false);
		// The listener fires enabled once for each activator that turns on, two here. It fires
		// disabled only when the last one goes off: turning A off while B is still on fires
		// nothing.
		var listener = Obj("Listener", null, false).AddComponent<ActivatorListener>();
		listener.activators = new List<GameObject> { a, b };
		listener.onActivatorEnabled = new UnityEvent();
		listener.onActivatorDisabled = new UnityEvent();
		int enabled = 0, disabled = 0;
		listener.onActivatorEnabled.AddListener(() => enabled++);
		listener.onActivatorDisabled.AddListener(() => disabled++);
		listener.gameObject.SetActive(true);
		a.SetActive(true);
		b.SetActive(true);
		a.SetActive(false);
		Assert.Equal((2, 0), (enabled, disabled));
		b.SetActive(false);
		Assert.Equal(1, disabled);

		var panel = Obj("Panel");
		// Front is added before Other, so it sits at index zero until its enable code moves it to
		// the end, which is index one.
		var front = SceneKit.Add<BringToFront>("Front", panel.transform, false);
		Obj("Other", panel.transform);
		front.gameObject.SetActive(true);
		Assert.Equal(1, front.transform.GetSiblingIndex());

		// The first activation is undone at once and the second one stays, so the object hides
		// itself only the first time.
		var once = SceneKit.Add<DeactivateMe>("HiddenAtFirst", null, false).gameObject;
		once.SetActive(true);
		Assert.False(once.activeSelf);
		once.SetActive(true);
		Assert.True(once.activeSelf);

		var target = Obj("Popup");
		var close = SceneKit.Add<DisableButton>("Close", target.transform);
		close.target = target;
		// The button's click calls the helper's OnClick, which deactivates the target assigned
		// just above.
		SceneKit.Button("CloseButton", close.transform, close.OnClick).onClick.Invoke();
		Assert.False(target.activeSelf);

		// Of two DisplayOnce objects only the first stays shown, and the second hides itself as
		// soon as it is added.
		var first = SceneKit.Add<DisplayOnce>("Tip1", null);
		var second = SceneKit.Add<DisplayOnce>("Tip2", null);
		Assert.True(first.gameObject.activeSelf);
		Assert.False(second.gameObject.activeSelf);

		var selection = SceneKit.Add<ImageCameraSelectionController>("CameraSelection", null, false);
		selection.holder = Obj("Holder", selection.transform, false);
		selection.gameObject.SetActive(true);
		// The object is activated before Instance is used, so its startup code has already run
		// when Show and Hide toggle the holder.
		ImageCameraSelectionController.Instance.Show();
		Assert.True(selection.holder.activeSelf);
		ImageCameraSelectionController.Instance.Hide();
		Assert.False(selection.holder.activeSelf);

		var button = Obj("BuyButton").AddComponent<MultipleStateButton>();
		button.states = Enumerable.Range(0, 4).Select(i => Obj("State" + i, button.transform)).ToList();
		button.ChangeState(2);
		// State four is past the last index, three, and is ignored. State two stays the only one
		// shown and remains currentState.
		button.ChangeState(4);
		Assert.Equal(new[] { false, false, true, false }, button.states.Select(s => s.activeSelf));
		Assert.Equal(2, button.currentState);

		var iosOnly = SceneKit.Add<PlatformDisabled>("IosOnly", null);
		var flash = SceneKit.Add<screenShotFlashPanel>("Flash", null);
		flash.StartDisable();
		Assert.False(flash.gameObject.activeSelf);
		flash.StartEnable();
		Assert.True(flash.gameObject.activeSelf);

		var logo = Obj("Logo", null, false);
		var image = logo.AddComponent<Image>();
		var sprite = Resources.Load<Sprite>("UI/android_logo");
		logo.AddComponent<ImagePlatformSwapper>().androidImage = sprite;
		var noLogo = SceneKit.Add<Image>("NoLogo", null, false);
		noLogo.gameObject.AddComponent<ImagePlatformSwapper>();
		logo.SetActive(true);
		noLogo.gameObject.SetActive(true);
		Step();
		// After one frame the platform-limited object has turned itself off. The swapper has set
		// the android sprite and then removed itself, and the image that had no sprite assigned
		// has been disabled.
		Assert.False(iosOnly.gameObject.activeSelf);
		Assert.Same(sprite, image.sprite);
		Assert.Null(logo.GetComponent<ImagePlatformSwapper>());
		Assert.False(noLogo.enabled);
	}

	// The older team-logo carousel (no scene holds it; built here beside the versus portraits): released off its
	// page, it eases back to the nearest page and then announces the team shown.
	[Fact]
	public void HorizontalScrollSnapEasesADraggedCarouselBackToItsPage()
	{
		Load("ScreenTest");
		Step();
		// The versus screen in the loaded menu supplies real player portraits for the logo
		// component to update.
		var updater = Find<VersusScreen>().team1Updater;
		var carousel = Obj("LogoCarousel", null, false);
		var content = Obj("Content", carousel.transform).transform;
		// One page per configured team, named by its team id, each with a CanvasGroup.
		foreach (BasketballTeam team in TeamConfig.instance.teams)
			Obj(team.TeamID.ToString(), content).AddComponent<CanvasGroup>();
		carousel.AddComponent<ScrollRect>();
		var snap = carousel.AddComponent<HorizontalScrollSnap>();
		snap.ScreensContainer = content;
		carousel.AddComponent<TeamRosterController>().content = content;
		var logo = carousel.AddComponent<QUAVITIATeamLogo>();
		logo.player1 = updater.player1;
		logo.player2 = updater.player2;
		// otherTeam points back at the same component, so no second carousel is needed.
		logo.otherTeam = logo;
		logo.defaultTeam = Teams.Ginebra;
		carousel.SetActive(true);
		logo.Init();
		snap.InitScrollSnap(TeamConfig.instance.teams);

		// Content is left 37 units off page zero, as if released mid-drag. After a second of
		// easing it must be within 0.1 of the origin, and the default team's name sound must have
		// played.
		content.localPosition = new Vector3(-37, 0, 0);
		snap.BeginDrag();
		snap.DragEnd();
		Run(1f);
		Assert.True(Vector3.Distance(Vector3.zero, content.localPosition) < 0.1f);
		Assert.Contains("teamname_ginebra", DarkTonic.MasterAudio.MasterAudio.PlayedSounds);
	}

	[Fact]
	public void AnimatedDecorations()
	{
		var beat = Obj("Beat");
		beat.AddComponent<RectTransform>();
		beat.AddComponent<ButtonBeat>();
		var floating = Obj("Floating");
		floating.AddComponent<RectTransform>();
		floating.AddComponent<FloatingRectTransform>();
		var spot = SceneKit.Add<Image>("Spotlight", null);
		spot.gameObject.AddComponent<SpotlightImage>();
		var source = SceneKit.Add<RectTransform>("Picture", null);
		source.position = new Vector3(10, 20, 0);
		source.sizeDelta = new Vector2(200, 50);
		source.localScale = new Vector3(2, 2, 1);
		var mirror = SceneKit.Add<RectTransform>("Mirror", null);
		mirror.gameObject.AddComponent<MirrorPictureController>().toMirror = source;
		var shake = SceneKit.Add<PerlinShake>("Camera", null);
		shake.transform.localPosition = new Vector3(1, 2, 3);
		// Setting test makes the shake start without an explicit call, so it has moved the camera
		// within two frames.
		shake.test = true;
		// Bounds of 1×2×1 must become 4×8×4 when the extender is enabled, so every axis is
		// multiplied by four.
		var mesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(1, 2, 1)) };
		var meshObject = Obj("Cape", null, false);
		meshObject.AddComponent<MeshFilter>().sharedMesh = mesh;
		meshObject.AddComponent<MeshBoundExtender>();
		meshObject.SetActive(true);
		Assert.Equal(new Vector3(4, 8, 4), mesh.bounds.size);

		Step(2);
		Assert.NotEqual(new Vector3(1, 2, 3), shake.transform.localPosition);
		// The mirror copies the source's size, world position and scale.
		Assert.Equal(new Vector2(200, 50), mirror.sizeDelta);
		Assert.Equal(source.position, mirror.position);
		Assert.Equal(source.localScale, mirror.localScale);
		float y = floating.GetComponent<RectTransform>().anchoredPosition.y;
		Step();
		float y2 = floating.GetComponent<RectTransform>().anchoredPosition.y;
		// The floating rect moves every frame and stays between -65 and -55 on y.
		Assert.True(y != y2 && y2 >= -65f && y2 <= -55f);

		Run(0.6f);
		// Within 0.6 s the shake has ended and put the camera back exactly at its starting
		// position.
		Assert.Equal(new Vector3(1, 2, 3), shake.transform.localPosition);
		Run(0.4f);
		Assert.True(beat.transform.localScale.x > 1.4f);
		Run(1.8f);
		// The spotlight is fully transparent at this point and back above 0.3 alpha 0.4 s later,
		// so it fades out and in again.
		Assert.Equal(0f, spot.color.a);
		Run(0.4f);
		Assert.True(spot.color.a > 0.3f);
		// A shake started again midway still ends where the first one started.
		shake.PlayShake();
		Step(2);
		shake.PlayShake();
		Run(0.6f);
		Assert.Equal(new Vector3(1, 2, 3), shake.transform.localPosition);
	}

	[Fact]
	public void LabelsAndAnimationHooks()
	{
		var plate = new NamePlate { infoText = SceneKit.Label("Name", null) };
		// The name plate joins first name, last name and the position code in brackets.
		plate.UpdateText(new BasketPlayer { firstName = "Juan", lastName = "Dela Cruz", positionCode = "PG" });
		Assert.Equal("Juan Dela Cruz (PG)", plate.infoText.text);

		var slider = SceneKit.Add<Slider>("Volume", null);
		var value = SceneKit.Label("Value", null).gameObject.AddComponent<TextValueChanger>();
		slider.onValueChanged.AddListener(value.OnSliderChanged);
		slider.value = 0.5f;
		// The slider value is shown with two decimals, so 0.5 reads "0.50".
		Assert.Equal("0.50", value.GetComponent<Text>().text);

		var events = Obj("MainButtons").AddComponent<PBAUIAnimationEvent>();
		var anim = events.gameObject.AddComponent<Animation>();
		// The clip length is set so that PlayBackward can be checked. It must jump to the end,
		// time 2, at speed -1, while Play rewinds to 0 at speed 1.
		anim["mainbtnAnim"].length = 2f;
		int done = -1;
		events.done = id => done = id;
		// END casts to 1, and Done passes that id on to the done callback.
		events.Done((int)PBAUIAnimationEvent.ID.END);
		Assert.Equal(1, done);
		events.PlayBackward("mainbtnAnim");
		Assert.Equal((2f, -1f), (anim["mainbtnAnim"].time, anim["mainbtnAnim"].speed));
		events.Play("mainbtnAnim");
		Assert.Equal((0f, 1f), (anim["mainbtnAnim"].time, anim["mainbtnAnim"].speed));

		var intro = SceneKit.Add<TapToStartDone>("TapToStart", null);
		intro.titleScreen = SceneKit.Add<TitleScreen>("Title", null, false);
		intro.AnimationDone();
		Assert.True(intro.titleScreen.animationDone);
	}

	// The "more" drawer starts closed and slides open with its open sprite; the rate button marks the game rated
	// and opens the store page.
	[Fact]
	public void MiscButtonDrawerAndRateButton()
	{
		var misc = SceneKit.Add<MiscButtonController>("Misc", null, false);
		misc.holder = Obj("Holder", misc.transform).transform;
		// The holder starts at 100, yet after one frame it sits at closePosition -200 with the up
		// sprite, so the drawer starts closed whatever its scene position.
		misc.holder.localPosition = new Vector3(0, 100, 0);
		misc.closePosition = -200;
		misc.showSpeed = 0.5f;
		misc.moreBtn = SceneKit.Add<Image>("More", misc.transform);
		misc.buttonUp = Resources.Load<Sprite>("UI/more_up");
		misc.buttonDown = Resources.Load<Sprite>("UI/more_down");
		misc.gameObject.SetActive(true);
		Step();
		Assert.Equal((-200f, misc.buttonUp), (misc.holder.localPosition.y, misc.moreBtn.sprite));

		misc.Toggle();
		// Running 0.6 s, a little over showSpeed, lets the slide finish at 100, the holder's
		// starting height, with the down sprite.
		Run(0.6f);
		Assert.Equal((100f, misc.buttonDown), (misc.holder.localPosition.y, misc.moreBtn.sprite));
		misc.Toggle();
		Run(0.6f);
		Assert.Equal((-200f, misc.buttonUp), (misc.holder.localPosition.y, misc.moreBtn.sprite));

		misc.RateGameButtonOnClick();
		Assert.Equal(1, SaveCore.PlayerSaveData.HadRatedGame);
		Assert.Single(Application.openedUrls);
	}

	[Fact]
	public void TransparencyCaptureWritesAPngAndRestoresTheCamera()
	{
		var camera = SceneKit.Add<Camera>("Main Camera", null);
		// Camera.main looks up the MainCamera tag, so the capture finds this camera through it.
		camera.gameObject.tag = "MainCamera";
		string file = Path.Combine(Application.persistentDataPath, "capture.png");
		zzTransparencyCapture.captureScreenshot(file);

		byte[] png = File.ReadAllBytes(file);
		// The first eight bytes must equal this fixed header. The data must then load back as an
		// image the size of the screen.
		Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take(8));
		var loaded = new Texture2D(2, 2, TextureFormat.ARGB32, false);
		Assert.True(loaded.LoadImage(png));
		Assert.Equal((Screen.width, Screen.height), (loaded.width, loaded.height));
		// After the capture the camera's clear flags are Skybox, the value a new camera starts
		// with.
		Assert.Equal(CameraClearFlags.Skybox, camera.clearFlags);
	}
}
