// The Gedi scenes of the older Game and Level framework: the level "gedi" (a Maze3 game with its
// dialogs, a Level, a points collector, maze entrances and effects), "gediLevelsEntrances" and
// "gediTitle". Taps go to Game.OnTouchUp, as there is no App.
using UnityEngine;

public static partial class Scenes {

	/// <summary>Camera with its sound source, touch input and the scene's Game of type T; the app scenes have them too.</summary>
	static T GediBase<T>() where T : Game {
		// Unity's orthographic size is half the view's height, so this camera shows 800 units from
		// bottom to top. The MainCamera tag is what Unity's Camera.main looks for.
		GameObject camera = Make("MainCamera", null, 0, 0, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographicSize = 400;
		camera.AddComponent<AudioSource>();
		Make("touchInput").AddComponent<TouchInput>();
		// Each call makes another camera, touch input and game, so each builder here calls it
		// once; the app scenes do so inside BuildApp.
		return Make("game").AddComponent<T>();
	}

	/// <summary>
	/// With text the prefab shows that text; without it, the prefab takes the sprite named like
	/// itself, as ambush, enemyWhite and dot do below.
	/// </summary>
	static GameObject GediPrefab(string name, string text = null) {
		GameObject go = Prefab(name);
		if (text != null) {
			Text(go, text);
		} else {
			Sprited(go, name);
		}
		return go;
	}

	static void BuildGedi() {
		Maze3 game = GediBase<Maze3>();
		game.skin = new GameSkin { dialogs = new GameDialogs {
			paused = GediPrefab("pausedDialog", "paused"),
			completed = GediPrefab("completedDialog", "level completed"),
			failed = GediPrefab("failedDialog", "level failed") } };
		game.skinmaze3 = new Maze3Skin { ambush = GediPrefab("ambush"), enemyWhite = GediPrefab("enemyWhite"), dot = GediPrefab("dot") };
		Make("level").AddComponent<Level>().skin = new LevelSkin();

		Button("levels", null, "showLevelsEntrances", -400, 300, "levels");
		Button("restart", null, "reloadLevel", -200, 300, "restart");
		Button("hint", null, "showHint", 0, 300, "hint");

		GameObject maze = Make("maze");
		Make("dots", maze);
		GameObject entrances = Make("entrances", maze);
		// Seven standard entrances spaced 100 apart, with x running from -300 at i 0 to 300 at i
		// 6.
		for (int i = 0; i < 7; i++) {
			Make("entrance" + i, entrances, -300 + 100 * i, 100).AddComponent<Maze3StandardEntrance>().kind = "standard";
		}

		GameObject collector = Make("collector", null, -400, -200);
		Sprited(collector, "collector");
		// Only the collector's box is a trigger. Unity reports 2D trigger contacts only when one
		// of the bodies has a Rigidbody2D, which the next line adds.
		Box2D(collector, 60, 60).isTrigger = true;
		collector.AddComponent<Rigidbody2D>();
		collector.AddComponent<AssetsCollector>();
		Touchable drag = collector.AddComponent<Touchable>();
		drag.isDragable = true;
		drag.tapEvent = "";
		// Coin values grow with the index: 10, 20 and 30 for the coins at x -200, 0 and 200.
		for (int i = 0; i < 3; i++) {
			GameObject coin = Make("coin" + i, null, -200 + 200 * i, -200);
			Sprited(coin, "coin");
			Box2D(coin, 40, 40);
			Points p = coin.AddComponent<Points>();
			p.value = 10 * (i + 1);
			p.kind = "coin";
			p.collectedAC = Clip("coinCollected");
		}

		GameObject fx = Make("effects", null, 0, -350);
		Sprited(Make("rotator", fx, -500, 0), "star").gameObject.AddComponent<FxRotator>().velocity = new Vector3(0, 0, 90);
		Sprited(Make("pulsator", fx, -350, 0), "heart").gameObject.AddComponent<FxPulsator>();
		FxStart start = Sprited(Make("starter", fx, -200, 0), "plusk").gameObject.AddComponent<FxStart>();
		start.time = 1;
		start.workingState = Game.State.GameInProgress;
		start.pluskSound = Clip("plusk");
		GameObject circle = Make("circle", fx, -50, 0);
		// The LineRenderer is added before the Circle, which gets 24 segments and radius 40.
		circle.AddComponent<LineRenderer>();
		Circle c = circle.AddComponent<Circle>();
		c.segments = 24;
		c.radius = 40;
		// The store badge is set visible on iOS and hidden on Android.
		VisibilityByPlatform badge = Sprited(Make("storeBadge", fx, 100, 0), "storeBadge").gameObject.AddComponent<VisibilityByPlatform>();
		badge.iosVisible = true;
		badge.androidVisible = false;
		GameObject bullet = Make("bullet", fx, 250, 0);
		Sprited(bullet, "bullet");
		bullet.AddComponent<Rigidbody2D>();
		bullet.AddComponent<BRIRETO.Bullet>().startForce = new Vector2(60, 0);
	}

	static void BuildGediLevelsEntrances() {
		GediBase<Game>();
		Make("levelsEntrances").AddComponent<LevelsEntrancesScene>();
		// The button's tapEventV1 carries gedi, the name of the level scene that BuildGedi builds.
		Button("level1", null, "startLevel", 0, 0, "level 1").tapEventV1 = "gedi";
	}

	static void BuildGediTitle() {
		GediBase<Game>();
		// Sends the same showLevelsEntrances event as the gedi level's levels button.
		Button("play", null, "showLevelsEntrances", 0, 0, "play");
	}
}
