// The app objects that every Sage game's scene holds: App and its counters, screens, buttons,
// hi-score tables, balloons, camera, touch input and the Game that passes taps on.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes {

	/// <summary>
	/// Builds the "app" object with everything but the sage's own objects, then "appSage" with the
	/// sage of type T under it. The game's builder adds its objects and calls FinishApp.
	/// </summary>
	public static T BuildApp<T>() where T : Sage {
		// The camera, touch input and a plain Game come from the same base the Gedi scenes use.
		GediBase<Game>();
		Build build = Make("build").AddComponent<Build>();
		build.android = new BuildAndroid { rsaKey = "", fullVersionProductId = "fullVersion" };

		GameObject appGo = Make("app");
		App app = appGo.AddComponent<App>();
		appGo.AddComponent<AudioSource>();
		app.ralvono = new Ralvono {
			draggingScale = 1.2f,
			sounds = new RalvonoSounds {
				correctMatch = Clip("correctMatch"), correctAnswer = Clip("correctAnswer"),
				incorrectAnswer = Clip("incorrectAnswer"), click = Clip("click"),
				balloonsPopsFx = new[] { Clip("balloonPop1"), Clip("balloonPop2") }
			},
			prefabs = new RalvonoPrefabs(),
			colors = new RalvonoColors { answerPattern = Color.white, answerCorrectlyAnswered = Color.green, answerIncorrectlyAnswered = new Color(1, 0, 0) }
		};
		app.skin = new Skin { prefabs = new Prefabs { box = Prefab("box"), boxFill = Prefab("boxFill") } };
		app.skin.prefabs.box.AddComponent<Box>();
		Sprited(app.skin.prefabs.boxFill, "boxFill");

		GameObject music = Make("backgroundMusic", appGo);
		music.AddComponent<AudioSource>();
		// Music plays from the backgroundMusic child's own AudioSource and effects from the one on
		// the app object. musicOn is also the sprite the iconMusic button starts with.
		app.audioManager = new AudioManager { musicAudioSource = music, fxAudioSource = appGo, musicOn = Sprite("musicOn"), musicOff = Sprite("musicOff") };

		GameObject counters = Make("counters", appGo);
		// Of the four counters only the timer ticks: it counts down with time during
		// GameInProgress and is given gameOver as its last argument. The others use
		// TickingMode.None with App.State.All.
		Counter points = MakeCounter("points", counters, 0, Counter.TickingMode.None, App.State.All);
		Counter timer = MakeCounter("timer", counters, 0, Counter.TickingMode.DecreasingByTime, App.State.GameInProgress, "gameOver");
		timer.alarmValue = 5;
		timer.alarmSound = Clip("alarm");
		Counter round = MakeCounter("round", counters, 0, Counter.TickingMode.None, App.State.All);
		MakeCounter("switchToNextLevel", counters, 0, Counter.TickingMode.None, App.State.All);

		// Title
		GameObject title = Screen("screenTitle", appGo, 0).gameObject;
		Button("newGame", title, "newGame", 0, 0, "new game");
		Button("goToHiScores", title, "goToHiScores", 0, -100, "#best");
		Button("fullVersionButton", title, "showShop", 0, -200, "#fullVersion");
		// Found by name right after Button made it, so it must keep this name and stay after that
		// call.
		app.fullVersionButton = GameObject.Find("fullVersionButton");
		Button("iconMusic", title, "switchBackgroundMusic", -300, -300);
		// The music icon has no caption; its look is the musicOn sprite, the same one the audio
		// manager holds.
		Sprited(GameObject.Find("iconMusic"), "musicOn");
		Button("switchSounds", title, "switchSounds", -150, -300, "sounds");
		Button("rate", title, "showRatePage", 150, -300, "rate");
		Button("moreApps", title, "showMoreApps", 300, -300, "#bestApp");

		// Play
		GameObject play = Screen("screenPlay", appGo, 2000).gameObject;
		// BuildMaze later finds this object by name and puts its maze under it.
		Make("workArea", play);
		// The labels are bound to the counters made above, so those counters must exist before
		// this point.
		Label("pointsLabel", play, points, -500, 350);
		Label("timerLabel", play, timer, 0, 350);
		Label("roundLabel", play, round, 500, 350);
		Button("backButton", play, "pause", -580, 350, "||");

		// Hi scores: the best and today's tables, whose entries' points are counters.
		GameObject hi = Screen("screenHiScores", appGo, 4000).gameObject;
		HiScoreTable("best", hi, false, -300);
		HiScoreTable("today", hi, true, 300);
		Button("playAgain", hi, "playAgain", -200, -300, "play again");
		Button("goToMenu", hi, "goToMenu", 200, -300, "menu");

		// Shop
		GameObject shop = Screen("screenShop", appGo, 6000).gameObject;
		Button("buyFullVersion", shop, "purchaseProduct", -150, -300, "#buyFullVersion");
		Button("restorePurchases", shop, "restoreProducts", 150, -300, "#restorePurchases");
		// Five feature rows, each a feature object holding a text child whose name and text are
		// both #feature plus the index. The rows step down 60 from 200, so the fifth sits at -40.
		for (int i = 0; i < 5; i++) {
			Text(Make("#feature" + i, Make("feature" + i, shop, 0, 200 - 60 * i)), "#feature" + i);
		}

		// Balloons and bursts
		GameObject balloon = Prefab("balloon");
		Sprited(balloon, "balloon");
		Box2D(balloon, 60, 80);
		// A balloon is tapable and carries balloonView as its tap event.
		Touchable balloonTap = balloon.AddComponent<Touchable>();
		balloonTap.isTapable = true;
		balloonTap.tapEvent = "balloonView";
		GameObject piece = Prefab("burstPiece");
		Sprited(piece, "confetti");
		GameObject emitters = Make("emitters", appGo);
		BalloonsParams bp = Make("balloonsParams", appGo).AddComponent<BalloonsParams>();
		bp.balloons = MakeEmitter("balloonsEmitter", emitters, balloon, "screenPlay", Sprites("balloon", 3));
		// Confetti and fireworks share the burstPiece prefab and differ only in the sprite set
		// they are given; all three emitters name screenPlay.
		bp.confetti = MakeEmitter("confettiEmitter", emitters, piece, "screenPlay", Sprites("confetti", 3));
		bp.fireworks = MakeEmitter("fireworksEmitter", emitters, piece, "screenPlay", Sprites("firework", 3));

		// The sage's object is a child of app and holds the sage of type T with a HiScoresBoss
		// beside it.
		GameObject sageGo = Make("appSage", appGo);
		T sage = sageGo.AddComponent<T>();
		sageGo.AddComponent<HiScoresBoss>();
		sage.sageSkin = new SageSkin {
			sounds = new SageSounds { backgroundMusics = new[] { Clip("music0") }, levelStarted = Clip("levelStarted"), gameOver = Clip("gameOver") },
			pauseScreen = PauseScreen()
		};
		sage.sagePrefabs = new SagePrefabs { roundComplete = Clip("roundComplete") };
		sage.sageColors = new SageColors();
		sage.sageEmitters = new SageEmitters();
		sage.deployment = new SageDeployment { hasFullVersion = true, bundleIdentifier = "com.example.kids" };
		sage.fullVersionItems = new List<string> { "all levels", "no ads" };
		sage.extras = new List<string>();
		// App.app and its sage are still unset here; only FinishApp assigns them.
		return sage;
	}

	/// <summary>
	/// Pause screen prefab with a paused caption and a resume button that sends resumeFromPause;
	/// BuildApp stores it in the sage's skin.
	/// </summary>
	static GameObject PauseScreen() {
		GameObject ps = Prefab("pauseScreen");
		Text(Make("pausedLabel", ps, 0, 100), "#paused");
		Button("pauseBackButton", ps, "resumeFromPause", 0, 0, "resume");
		return ps;
	}

	/// <summary>
	/// Each table gets three entries whose points are counters named key plus index. For key best
	/// they are best0, best1 and best2 at y 100, 20 and -60, each with its own label.
	/// </summary>
	static void HiScoreTable(string key, GameObject parent, bool isToday, float x) {
		RalvonoHiScores table = Make(key + "HiScores", parent, x, 0).AddComponent<RalvonoHiScores>();
		table.key = key;
		table.isToday = isToday;
		table.hiScores = new RalvonoHiScore[3];
		for (int i = 0; i < 3; i++) {
			Counter c = MakeCounter(key + i, table.gameObject, 0, Counter.TickingMode.None, App.State.All);
			c.transform.localPosition = new Vector3(0, 100 - 80 * i, 0);
			Label(key + "Label" + i, c.gameObject, c, 0, 0);
			table.hiScores[i] = new RalvonoHiScore { points = c, date = "" };
		}
	}

	/// <summary>
	/// The editor's step: the sage makes its scene objects (Sage.CreateSageGameObjects) once the
	/// scene holds everything.
	/// </summary>
	public static void FinishApp(Sage sage) {
		// The App is looked up by the name BuildApp gave it, so BuildApp must have run first.
		// CreateSageGameObjects comes last, after App.app and its sage are in place.
		App.app = GameObject.Find("app").GetComponent<App>();
		App.app.rootGo = App.app.gameObject;
		App.app.sage = sage;
		sage.CreateSageGameObjects();
	}
}
