/*
 * Drives the gedi scenes through the test host and checks taps, the back key, collecting, maze
 * entrances and frame-driven effects against loaded scene names, Game state and object transforms.
 * Each test begins with its own Scenes.Start, then steps the game with Program.Act, Program.Run or
 * single EngineHost.Frame calls and reads the results straight from the scene.
 */
using System;
using UnityEngine;
using Xunit;

public class GediTests : IDisposable {

	/// <summary>
	/// xUnit calls this after every test; without it a test that ends paused, or on Android or
	/// iPhone, would leave later tests with a frozen clock or the wrong platform.
	/// </summary>
	public void Dispose() {
		Time.timeScale = 1;
		Application.platform = RuntimePlatform.LinuxPlayer;
	}

	static GameObject Find(string name) {
		return GameObject.Find(name);
	}

	[Fact]
	public void TapsWithoutAppGoToGameByEventName() {
		Scenes.Start("gedi");
		Game.i().points = 5;
		// The hint tap is only reported in the output, so points stay at 5; restart then reloads
		// gedi and points drop back to 0.
		Assert.Contains("brak obslugi: showHint", MatchTests.Said("tap hint"));
		Assert.Equal(5, Game.i().points);
		Program.Act("tap restart");
		Assert.Equal("gedi", Application.loadedLevelName);
		Assert.Equal(0, Game.i().points);
		Program.Act("tap levels");
		Assert.Equal("gediLevelsEntrances", Application.loadedLevelName);
		Program.Act("tap level1");
		Assert.Equal("gedi", Application.loadedLevelName);
		Assert.NotNull(Find("maze"));
	}

	[Fact]
	public void BackKeyPausesUnderTheCameraThenLeavesToEntrancesAndThenTitle() {
		Scenes.Start("gedi");
		Program.Act("key escape");
		Assert.Equal(Level.State.paused, Game.i().level.state);
		// Pausing sets timeScale to 0, so the bullet's x is the same after the one second waited
		// below.
		Assert.Equal(0, Time.timeScale);
		GameObject dialog = Find("pausedDialog(Clone)");
		Assert.Same(Camera.main.transform, dialog.transform.parent);
		// The dialog is a child of the main camera, 10 units ahead along its local z, so it
		// follows the camera wherever it stands.
		Assert.Equal(10, dialog.transform.localPosition.z);
		Assert.Equal(new Vector3(1000, 1000, -10), Camera.main.transform.position);
		float x = Find("bullet").transform.position.x;
		Program.Act("wait 1");
		Assert.Equal(x, Find("bullet").transform.position.x);
		// Escape while paused leaves to the entrances and puts timeScale back to 1; a further
		// escape goes up to the title.
		Program.Act("key escape");
		Assert.Equal("gediLevelsEntrances", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Program.Act("key escape");
		Assert.Equal("gediTitle", Application.loadedLevelName);
	}

	[Fact]
	public void CollectorTakesPointsAssetsAndRechecksTheLevel() {
		Scenes.Start("gedi");
		// The first coin gives 10 points and removes the coin, and with the level not completed no
		// dialog opens.
		Program.Act("drag collector coin0");
		Assert.Equal(10, Game.i().points);
		Assert.Null(Find("coin0"));
		Assert.Null(Find("completedDialog(Clone)"));
		// Forcing the completed state shows that collecting rechecks the level: coin1 takes points
		// from 10 to 30, and the completed dialog opens under the camera with time stopped.
		Game.i().level.state = Level.State.completed;
		Program.Act("drag collector coin1");
		Assert.Equal(30, Game.i().points);
		Assert.Same(Camera.main.transform, Find("completedDialog(Clone)").transform.parent);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Maze3ReplacesEntrancesByTheirIndex() {
		Scenes.Start("gedi");
		Transform dots = Find("dots").transform;
		// The first two children are replaced prefabs and the last two stay dots, spread from x
		// -300 to 300; only entrances 2 to 4 remain.
		Assert.Equal(new[] { "ambush(Clone)", "enemyWhite(Clone)", "dot(Clone)", "dot(Clone)" }, Names(dots));
		Assert.Equal(-300, dots.GetChild(0).localPosition.x);
		Assert.Equal(300, dots.GetChild(3).localPosition.x);
		Assert.Equal(new[] { "entrance2", "entrance3", "entrance4" }, Names(Find("entrances").transform));
		Assert.Equal(Game.State.GameInProgress, Game.i().state);
	}

	/// <summary>
	/// Child names in sibling order, so a whole level of the hierarchy is compared at once; a
	/// childless transform gives an empty array.
	/// </summary>
	static string[] Names(Transform t) {
		var names = new string[t.childCount];
		for (int i = 0; i < names.Length; i++) {
			names[i] = t.GetChild(i).name;
		}
		return names;
	}

	[Fact]
	public void EffectsWithoutAppRunByFrames() {
		Scenes.Start("gedi");
		Transform rotator = Find("rotator").transform, pulsator = Find("pulsator").transform;
		SpriteRenderer starter = Find("starter").GetComponent<SpriteRenderer>();
		Assert.False(starter.enabled);
		float z = rotator.rotation.eulerAngles.z;
		// min starts above and max below any expected scale, so the first frame sets both.
		float min = 2, max = 0;
		// Fifteen frames turn the rotator by 45 degrees and swing the pulsator both below and
		// above scale 1, by 1 to 2 percent each way.
		for (int i = 0; i < 15; i++) {
			EngineHost.Frame(Program.FrameTime);
			min = Math.Min(min, pulsator.localScale.x);
			max = Math.Max(max, pulsator.localScale.x);
		}
		// Compared to one decimal place, since euler angles come back as floats.
		Assert.Equal(z + 45, rotator.rotation.eulerAngles.z, 1);
		Assert.InRange(min, 0.98f, 0.99f);
		Assert.InRange(max, 1.01f, 1.02f);
		Assert.False(starter.enabled);
		// The starter sprite stays hidden over those frames and shows only after another 0.6
		// seconds.
		Program.Run(0.6f);
		Assert.True(starter.enabled);

		LineRenderer line = Find("circle").GetComponent<LineRenderer>();
		// 25 points close the circle, the last equal to the first; at radius 40, point 6 of 24
		// steps is a quarter turn from (0, 40), at (40, 0).
		Assert.Equal(25, line.positionCount);
		Assert.True(line.GetPosition(0) == new Vector3(0, 40, 0));
		Assert.True(line.GetPosition(6) == new Vector3(40, 0, 0));
		Assert.True(line.GetPosition(24) == line.GetPosition(0));

		Assert.True(Find("storeBadge").GetComponent<Renderer>().enabled);
		// The badge shows on the default Linux platform and on iPhone but is hidden on Android;
		// the scene is restarted after each platform change.
		Application.platform = RuntimePlatform.Android;
		Scenes.Start("gedi");
		Assert.False(Find("storeBadge").GetComponent<Renderer>().enabled);
		Application.platform = RuntimePlatform.IPhonePlayer;
		Scenes.Start("gedi");
		Assert.True(Find("storeBadge").GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void EffectsReadingAppRunByFramesInMatch() {
		Scenes.Start("match");
		Program.Act("tap newGame");
		FxGhost ghost = Find("ghost").GetComponent<FxGhost>();
		SpriteRenderer ghostSprite = ghost.GetComponent<SpriteRenderer>();
		// Enabling the ghost sets its alpha to 0.3; it is between 0.2 and 0.7 after 1.5 seconds
		// and, 2 seconds later, at 1 with the component disabled.
		ghost.SetEnable(true);
		Assert.Equal(0.3f, ghostSprite.color.a);
		Program.Run(1.5f);
		Assert.InRange(ghostSprite.color.a, 0.2f, 0.7f);
		Program.Run(2);
		Assert.Equal(1, ghostSprite.color.a);
		Assert.False(ghost.enabled);

		TimerLine line = Find("timerLine").GetComponent<TimerLine>();
		// The timer line's x scale follows the share of time left, to two decimals of the ratio to
		// its starting scale.
		float ratio = App.app.timer.currentRatio();
		Assert.InRange(ratio, 0.5f, 0.99f);
		Assert.Equal(ratio, line.transform.localScale.x / line.initialLocalScale.x, 2);

		FxSlowMotion slow = Find("slowMotion").GetComponent<FxSlowMotion>();
		Vector3 to = slow.transform.position + new Vector3(400, 200, 0);
		// Go puts the app into GameFxTransition; the target is about 447 units away, still 150 to
		// 300 off after 0.5 s, and reached after 1.1 s, with GameInProgress back and the object
		// deactivated.
		slow.Go(to);
		Assert.Equal(App.State.GameFxTransition, App.app.state);
		Program.Run(0.5f);
		Assert.InRange((slow.transform.position - to).magnitude, 150, 300);
		Program.Run(0.6f);
		Assert.InRange((slow.transform.position - to).magnitude, 0, 1);
		Assert.Equal(App.State.GameInProgress, App.app.state);
		Assert.False(slow.gameObject.activeSelf);

		// An effect shorter than a frame arrives too, without passing the destination.
		slow.gameObject.SetActive(true);
		// An fxTime of 0.05 fits the whole flight into a single frame; 0.2 seconds must still end
		// within a unit of the target and switch the object off.
		slow.fxTime = 0.05f;
		to = slow.transform.position + new Vector3(-400, 0, 0);
		slow.Go(to);
		Program.Run(0.2f);
		Assert.InRange((slow.transform.position - to).magnitude, 0, 1);
		Assert.False(slow.gameObject.activeSelf);
	}
}
