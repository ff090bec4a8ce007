/*
 * Moves an object to a destination over fxTime seconds while rotating it. During the move the App
 * is in a transition state that pauses game code waiting for GameInProgress.
 */
using UnityEngine;

public class FxSlowMotion : MonoBehaviour {

	public float fxTime;
	public float currentTime;
	public Vector3 destination;
	private float elapsedTime;
	public AudioClip audioClip;
	Vector3 scale;

	/// <summary>
	/// Switching the App into the transition state is what lets Update run; Update switches it back
	/// at the end.
	/// </summary>
	public void Go(Vector3 destination) {
		this.destination = destination;	
		this.currentTime = this.fxTime;
		App.app.state= App.State.GameFxTransition;
        App.PlayOneShot(this.audioClip);
    }
	void Start () {
	
	}
	
	void Update () {
		if (App.app.state != App.State.GameFxTransition) {
			return;
		}

		if (currentTime <= 0) {
			return;
		}

		currentTime -= Time.deltaTime;
		elapsedTime += Time.deltaTime;

		// On the last frame it snaps to the destination, resumes play and hides itself, so a later
		// Go must activate it again.
		if (currentTime <= 0) {
			currentTime = 0;
			transform.position = destination;
			App.app.state = App.State.GameInProgress;
			gameObject.SetActive(false);
			return;
		}
		
		// Moves the remaining distance divided by the time remaining before this frame, giving a
		// linear arrival exactly when time ends.
		float fraction = Time.deltaTime/(currentTime + Time.deltaTime);

		transform.position = transform.position + (destination - transform.position) * fraction;

		fraction = elapsedTime / fxTime;
		transform.rotation = Quaternion.Euler(0, 0, fraction*Mathf.PI * 360);
	}
}
