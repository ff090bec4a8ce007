/*
 * Per-scene level state machine. Start resumes time and sets playing. Escape while playing shows
 * the paused dialog from Game's skin, moves the camera away and freezes time. Escape while paused
 * resumes time and returns to the entrances scene. HidePauseScreen undoes the pause.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelSkin {
}

public class Level : MonoBehaviour
{
	public LevelSkin skin;

	public State state;
	
	private GameObject pauseScreenGo;
	
	public enum State {
		preview,
		playing,
		paused,
		failed,
		completed,
		all
	}
	
	#region << Wayouts >>
	
	/// <summary>
	/// Only logs the name of each LevelWayout in the scene.
	/// </summary>
	public void AfterMajorEvent() {
		foreach(LevelWayout wayout in FindObjectsOfType<LevelWayout>()) {
			Debug.Log("checking wayout " + wayout.name);
		}
	}

	#endregion
	
	void Start ()
	{
		Time.timeScale = 1;
		state = State.playing;
	}
	
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			OnEscapeKeyDown();
		}
	}
	
	internal void OnEscapeKeyDown() {
		if(state == State.paused) {
			// Time.timeScale is global and survives scene loads. It is restored before loading so
			// the next scene does not start frozen.
			Time.timeScale = 1;
			Application.LoadLevel("gediLevelsEntrances");
			return;
		}
		if(state == State.playing) {
			ShowPauseToResume();
			return;
		}		
	}
		
	public void ShowDialogCompleted() {
		
	}	
	
	public void ShowPauseToResume() {
		pauseScreenGo = Go.InstantiateFromPrefab(Game.i().skin.dialogs.paused, "MainCamera");
		Go.SetLocalZ(pauseScreenGo, 10);
		
		Camera.main.transform.position = new Vector3(1000, 1000, Camera.main.transform.position.z);
		
		Time.timeScale = 0;
		
		state = State.paused;
	}

	public void HidePauseScreen() {
		Go.DestroyGameObject(pauseScreenGo);
		Time.timeScale = 1;
		state = State.playing;
	}
}
