/*
 * Keeps an object hidden, then counts down time during its working state and, once it passes zero,
 * shows the object and plays a sound. It does this once.
 */
using UnityEngine;

public class FxStart : MonoBehaviour {

	public float time;
	public AudioClip pluskSound;
	public Game.State workingState;

	void Start () {
		Go.SetVisible(gameObject, false);
	}
	
	void Update () {
		if (this.workingState!=Game.State.All && this.workingState!=Game.i().state) {
			return;
		}

		// A negative time means the effect already fired, or never will.
		if (time<0) {
			return;
		}

		time-=Time.deltaTime;

		if (time<0) {
			OnTimeElapsed();
		}
	}

	private void OnTimeElapsed() {
		Go.SetVisible(gameObject, true);
		App.PlayOneShot(pluskSound);
	}
}
