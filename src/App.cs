using UnityEngine;

/// <summary>
/// The start of a build: binds its sage, counters and screens, shows the title and carries the
/// flow between new game, levels, game over and the app-level buttons.
/// </summary>
public class App : MonoBehaviour {

	public enum State {GameInProgress, GameFxTransition, GamePaused, GameFailed, GameWaitToStart, All};

	public static App app;
	public static string screenTitleName = "screenTitle";

	public Sage sage;
	public Ralvono ralvono;
	public Skin skin;
	public AudioManager audioManager;
	public GameObject fullVersionButton;
	public GameObject rootGo;

	public Counter points;
	public Counter timer;
	public Counter round;
	public Counter switchToNextLevel;

	public State state = State.GameWaitToStart;

	/// <summary>
	/// For readers that may run before this object's Awake; binds the app found in the scene.
	/// </summary>
	public static void Init() {
		if (app == null) {
			app = FindObjectOfType<App>();
		}
	}

	void Awake() {
		app = this;
		rootGo = gameObject;
		sage = GetComponentInChildren<Sage>(true);
		// Counters are told apart by their counterName.
		foreach (Counter c in GetComponentsInChildren<Counter>(true)) {
			if ("points".Equals(c.counterName)) points = c;
			else if ("timer".Equals(c.counterName)) timer = c;
			else if ("round".Equals(c.counterName)) round = c;
			else if ("switchToNextLevel".Equals(c.counterName)) switchToNextLevel = c;
		}
	}

	void Start() {
		sage.Init();
		audioManager.SetMusicMute(audioManager.IsMusicMute());
		audioManager.SetSoundMute(audioManager.isSoundMute());
		foreach (TextMesh t in rootGo.GetComponentsInChildren<TextMesh>(true)) {
			Localizator.CheckTextMesh(t);
		}
		SetFullVersionButtonActive(InAppManager.GetFullVersionButtonVisibility());
		OneScreen.SetCameraAtScreen(screenTitleName);
	}

	public static void PlayOneShot(AudioClip clip) {
		// Without an app (the older Game scenes) the camera's source plays it.
		if (app) {
			app.GetComponent<AudioSource>().PlayOneShot(clip);
		} else {
			Game.PlayOneShot(clip);
		}
	}

	public void NewGame() {
		sage.OnNewGame();
		points.Restart();
		round.Restart();
		ralvono.levelIteration = 0;
		StartLevel(0);
	}

	/// <summary>
	/// The level time is read before levelIteration counts this level, so a new game's first level
	/// gets the longest time.
	/// </summary>
	public void StartLevel(int level) {
		sage.currentLevel = level;
		timer.initialValue = ralvono.LevelTime();
		timer.Restart();
		ralvono.levelIteration++;
		ralvono.incorrectAnswers = 0;
		audioManager.RestartBackgroundMusic(level % sage.sageSkin.sounds.backgroundMusics.Length);
		sage.OnStartLevel();
	}

	public void OnTouchUp(Touchable touchable) {
		PlayOneShot(touchable.tapAudioClip);
		if (touchable.IsTapEvent("newGame")) {
			NewGame();
		} else if (touchable.IsTapEvent("goToMenu")) {
			sage.GoToMenu(touchable);
		} else if (touchable.IsTapEvent("showShop")) {
			OneScreen.ShowShop();
		} else if (touchable.IsTapEvent("purchaseProduct")) {
			InAppManager.PurchaseProduct();
		} else if (touchable.IsTapEvent("restoreProducts")) {
			InAppManager.RestoreProducts();
		} else if (touchable.IsTapEvent("switchBackgroundMusic")) {
			audioManager.SwitchBackgroundMusic();
		} else if (touchable.IsTapEvent("switchSounds")) {
			audioManager.SwitchSounds();
		} else if (touchable.IsTapEvent("showRatePage")) {
			PlatformBasics.ShowRatePage();
		} else if (touchable.IsTapEvent("showMoreApps")) {
			PlatformBasics.ShowMoreApps();
		} else {
			sage.OnTap(touchable);
		}
	}

	/// <summary>
	/// The "switchToNextLevel" countdown moves on within the sage's levels and counts the round;
	/// "gameOver" ends the game; other actions belong to the sage.
	/// </summary>
	public void OnTimerElapsed(Counter c) {
		if ("switchToNextLevel".Equals(c.actionOnElapsed)) {
			round.Add(1);
			StartLevel((sage.currentLevel + 1) % sage.LevelsCount());
		} else if ("gameOver".Equals(c.actionOnElapsed)) {
			sage.GameOver();
		} else {
			sage.OnTimerElapsed(c);
		}
	}

	public void OnEmitterMessage(Emitter emitter) {
		sage.OnEmitterMessage(emitter);
	}

	public void CheckHighScores() {
		if (sage.hiScoreBoss != null) {
			sage.hiScoreBoss.CheckHighScores();
		}
		sage.CheckHiScores();
	}

	public void SetFullVersionButtonActive(bool active) {
		if (fullVersionButton != null) {
			Go.SetActive(fullVersionButton, active);
		}
	}
}
