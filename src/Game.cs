/*
 * Base game controller that scenes reach through the lazily found singleton i(). It parks
 * collected components in an off-screen playerAssets object, then re-checks the level state. If
 * the level is completed, it shows the completed dialog from the skin and freezes time. Touch taps
 * are handed to App when one exists; otherwise they are mapped to scene loads. Subclasses change
 * the camera hand-off and the completion rule by overriding SetNextCameraParent and
 * CheckLevelState.
 */
using System;
using UnityEngine;

[Serializable]
public class GameDialogs {
	public GameObject paused;
	public GameObject completed;
	public GameObject failed;
}

public class Game : MonoBehaviour
{
	public enum State {
		GameInProgress,
		All
	}

	public static float velocityUnit = 25000f;

	public float points;
	public GameSkin skin;
	
	public Level level;

	public GameObject dialog;

	public State state;

	private static Game game; // can be C#' singleton, no problem
	
	/// <summary>
	/// Reparents the component under playerAssets at local zero, then runs AfterMajorEvent through
	/// the singleton. Every collection therefore triggers a level-state check.
	/// </summary>
	public void MoveToPlayerAssets(Component c) {
		c.transform.parent = PlayerAssets().transform;
		c.transform.localPosition = Vector3.zero;
		i().AfterMajorEvent();
	}

	public GameObject PlayerAssets() {
		GameObject playerAssets = GameObject.Find("playerAssets");
		if(playerAssets == null) {
			playerAssets = new GameObject("playerAssets");
			// The holder is created only when no object named playerAssets exists. It is placed
			// far from the playing area, so parked children sit out of view.
			playerAssets.transform.position = new Vector3(-10000, -10000 ,-10000);		
		}
		return playerAssets;
	}
	
	// to customize per game in subclasses
	public virtual void SetNextCameraParent(GameObject defaultGo, GameObject forbiddenGo) {
		Go.StickCamera(defaultGo.transform);
	}
	
	public void AfterMajorEvent() {
		CheckLevelState();
		
		// CheckLevelState runs first, so a subclass decides the state before it is read here.
		// Completed shows the dialog and returns; failed and playing only log.
		if(level.state == Level.State.completed) {
			Debug.Log("Level.State.completed");
			// this applies to all types of games which has completing circumstances 
			// after which players goes inside to the next one 
			ShowDialogCompleted(); 
			return;
		}
		if(level.state == Level.State.failed) {
			Debug.Log("Level.State.failed");
		}
		if(level.state == Level.State.playing) {
			Debug.Log("Level.State. " +level.state);
		}
	}
	
	// to customize per game in subclasses
	public virtual void CheckLevelState() {
		
	}
	
	public void ShowDialogCompleted() {
		dialog = Go.InstantiateFromPrefab(skin.dialogs.completed, "MainCamera");
		Go.SetLocalZ(dialog, 10);
		// The camera jumps away from the board while keeping its z. Setting timeScale to 0 halts
		// time-scaled movement until something restores it.
		Camera.main.transform.position = new Vector3(1000, 1000, Camera.main.transform.position.z);
		Time.timeScale = 0;
		level.state = Level.State.completed;
	}

	public static void PlayOneShot(AudioClip ac) {
		Camera.main.GetComponent<AudioSource>().PlayOneShot(ac);
	}
	public static void PlayOneShot(AudioClip ac, float volume) {
		Camera.main.GetComponent<AudioSource>().PlayOneShot(ac, volume);		
	}
	
	/// <summary>
	/// If App.app exists, it takes every tap. Otherwise three tap events load scenes; any other
	/// event is only logged.
	/// </summary>
	public void OnTouchUp(Touchable touchable) {
		if(App.app) {
			App.app.OnTouchUp(touchable);
			return;
		}
		App.PlayOneShot(touchable.tapAudioClip);
		
		if(touchable.IsTapEvent("showLevelsEntrances")) {
			Application.LoadLevel("gediLevelsEntrances");
			return;
		}
		if(touchable.IsTapEvent("startLevel")) {
			string scene = touchable.tapEventV1;
			Application.LoadLevel(scene);
			return;
		}
		if(touchable.IsTapEvent("reloadLevel")) {
			string scene = Application.loadedLevelName;
			Application.LoadLevel(scene);
			return;
		}			
		Debug.Log("brak obslugi: " + touchable.tapEvent);
	}

	/// <summary>
	/// The Game is looked up once and cached, but Level is searched for again on every call. If the
	/// scene has no Game, game stays null and the level assignment throws.
	/// </summary>
	public static Game i() {
		if(game == null)
			game = (Game) FindObjectOfType(typeof(Game));
		game.level = (Level)FindObjectOfType(typeof(Level));
		return game;
	}
}
