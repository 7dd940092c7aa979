/*
 * Drives the debug, test and sample scripts through the test harness. Each fact builds the script
 * on a scene object, then advances frames, fakes GUI presses or sends messages, and asserts on
 * what the script changed. The harness's static lists and saved settings outlive a single fact, so
 * the constructor clears the permission lists before each fact.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

// Job 28: the debug, test and sample scripts, each on an object made as a scene would hold it.
public class DebugTests : GameTest
{
	public DebugTests()
	{
		// xUnit makes a new instance for every fact, so both static permission lists start empty
		// each time and no grant or request leaks from an earlier fact.
		UniAndroidPermission.Granted.Clear();
		UniAndroidPermission.Requested.Clear();
	}

	// The settings start as defaults on each run; saved ones come back after a restart when loaded.
	[Fact]
	public void DebuggerSettingsAreSavedLoadedAndReset()
	{
		BSDebugger.debugSetings.isBeckMode = true;
		BSDebugger.debugSetings.dunkModifier = 36;
		BSDebugger.instance.SaveSettings();
		Restart();
		Assert.False(BSDebugger.debugSetings.isBeckMode);

		BSDebugger.instance.LoadSettings();
		Assert.True(BSDebugger.debugSetings.isBeckMode);
		Assert.Equal(36, BSDebugger.debugSetings.dunkModifier);
		BSDebugger.instance.Reset();
		Assert.False(BSDebugger.debugSetings.isBeckMode);
	}

	[Fact]
	public void AdsTesterButtonsStartIronSourceAndShowItsAds()
	{
		var tester = SceneKit.Add<AdsTester>("AdsTester", null);
		Step();
		// GUILayout.pressed names the button the fake GUI reports as clicked on the next step.
		// This rewarded press comes before init, and the later checks show it neither logged nor
		// showed anything.
		GUILayout.pressed = "SHOW IRONSOURCE REWARDED\n";
		Step();
		GUILayout.pressed = "INIT IRONSOURCE\n";
		Step();
		// After init the ad SDK reports rewarded availability, and the tester writes that as its
		// only log line.
		Assert.Equal("IRON REW AVAIL True\n", tester.logs);
		GUILayout.pressed = "SHOW IRONSOURCE INTERSTITIAL\n";
		Step();
		GUILayout.pressed = "SHOW IRONSOURCE REWARDED\n";
		Step();
		GUILayout.pressed = "SHOW IRONSOURCE INTERSTITIAL\n";
		Step();
		// Ads are shown in press order with the default placement names, and the rewarded press
		// made before init is absent.
		Assert.Equal(new[] { "interstitial:DefaultInterstitial", "rewarded:DefaultRewardedVideo", "interstitial:DefaultInterstitial" },
			IronSource.Shown);
		GUILayout.pressed = "INIT IRONSOURCE\n";
		Step();
		Assert.Equal("INIT IRONSOURCE\n", GUILayout.pressed);

		// A scene change destroys the tester, which no longer hears the SDK.
		Load("splash");
		IronSource.Agent.init("IRONSOURCE_APP_KEY");
		Assert.Equal("IRON REW AVAIL True\n", tester.logs);
	}

	[Fact]
	public void SampleScripts()
	{
		// The object starts inactive so that all three transforms are wired before its startup
		// code runs on activation.
		var angle = SceneKit.Add<AngleTest>("AngleTest", null, false);
		angle.a = SceneKit.Obj("A", null).transform;
		angle.b = SceneKit.Obj("B", null).transform;
		angle.c = SceneKit.Obj("C", null).transform;
		angle.b.position = Vector3.right;
		angle.c.position = Vector3.forward;
		angle.gameObject.SetActive(true);
		// With up as the axis, the signed angle from right to forward is -90 degrees, compared to
		// three decimal places.
		Assert.Equal(-90f, AngleTest.AngleSigned(angle.b.position, angle.c.position, Vector3.up), 3);

		var sample = SceneKit.Add<SampleScript>("Permission", null);
		var text = SceneKit.Label("Text", sample.transform);
		SceneKit.SetField(sample, "text", text);
		sample.RequestPermission();
		Assert.Equal("READ_PHONE_STATE id NOT permitted...", text.text);
		UniAndroidPermission.Granted.Add(AndroidPermission.READ_PHONE_STATE);
		// Once the permission is granted, the second request only reports it, so the requested
		// list still holds just the first request.
		sample.RequestPermission();
		Assert.Equal("READ_PHONE_STATE is already permitted!!", text.text);
		Assert.Single(UniAndroidPermission.Requested);

		var custom = SceneKit.Add<TestCustomEvent>("TestCustomEvent", null);
		// Setting the flag asks the component to fire its custom event. After two frames the event
		// has fired exactly once and the flag has been cleared.
		custom.testEvent = true;
		Step(2);
		Assert.Equal(new[] { "TestEvent" }, MasterAudio.FiredCustomEvents);
		Assert.False(custom.testEvent);
	}

	// The falling enemy explodes on each hit and is gone below y = -5; a finished explosion removes itself.
	[Fact]
	public void MasterAudioDemoEnemyAndExplosion()
	{
		Step();
		var explosion = Resources.Load<GameObject>("Prefabs/Explosion");
		// The loaded prefab gets a particle system and the self-destroy script, so every clone
		// spawned from it can finish and remove itself.
		explosion.AddComponent<ParticleSystem>();
		explosion.AddComponent<MA_DestroyFinishedParticle>();
		var enemy = SceneKit.Add<MA_EnemyOne>("Enemy", null, false);
		enemy.ExplosionParticlePrefab = explosion;
		enemy.gameObject.SetActive(true);
		// Sending OnCollisionEnter as a message runs the enemy's hit handling without any physics
		// contact. The clone it spawns carries Unity's "(Clone)" name suffix.
		enemy.gameObject.SendMessage("OnCollisionEnter", new Collision());
		var spawned = GameObject.Find("Explosion(Clone)");
		Assert.NotNull(spawned);
		Step(2);
		// Unity's overloaded equality makes a destroyed object compare equal to null, which is why
		// this uses == rather than Assert.Null.
		Assert.True(spawned == null);
		Assert.True(enemy.transform.position.y < 0f);

		Run(2f);
		Assert.True(enemy == null);
	}

	[Fact]
	public void RatingDisplayPanelReplacesItsBarsWithOneSample()
	{
		// The bar is kept inactive and used only as the prefab. The panel must drop the two old
		// children and leave a single sample bar showing the sample text.
		var bar = SceneKit.Add<RatingBarPanel>("RatingBar", null, false);
		bar.text = SceneKit.Label("Label", bar.transform);
		var layout = SceneKit.Obj("Ratings", null);
		SceneKit.Obj("OldBar1", layout.transform);
		SceneKit.Obj("OldBar2", layout.transform);
		var panel = SceneKit.Add<RatingDisplayPanel>("RatingDisplay", null, false);
		panel.RatingBarPrefab = bar.gameObject;
		panel.layoutGroupPanel = layout;
		panel.gameObject.SetActive(true);
		Step();
		Assert.Equal(1, layout.transform.childCount);
		Assert.Equal("ASD", layout.transform.GetChild(0).GetComponent<RatingBarPanel>().text.text);
	}
}
