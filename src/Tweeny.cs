using System;
using UnityEngine;

/// <summary>
/// Moves and scales its object to local targets over time, then removes itself. A tween that does
/// not stay sends its object back to its emitter (or destroys it) when it ends.
/// </summary>
public class Tweeny : MonoBehaviour {

	/// <summary>
	/// The tween only runs while App.app.state is this; All runs it in every state.
	/// </summary>
	public App.State appStatus = App.State.All;
	public Vector3 target;
	public Vector3 targetScale;
	public float timeLeft;
	public bool stay = true;
	public Action onEnd;

	/// <summary>
	/// Replaces any tween already on the object, except that a staying one leaves in place the tween
	/// that removes an object on its way out. The new one aims at the current position and scale,
	/// so it changes nothing until a target is given.
	/// </summary>
	public static Tweeny AttachTween(GameObject go, bool stay) {
		foreach (Tweeny old in go.GetComponentsInChildren<Tweeny>(true)) {
			if (old.gameObject == go && (old.stay || !stay)) {
				Destroy(old);
			}
		}
		Tweeny tween = go.AddComponent<Tweeny>();
		tween.stay = stay;
		tween.target = go.transform.localPosition;
		tween.targetScale = go.transform.localScale;
		return tween;
	}

	/// <summary>
	/// After the given time the object goes back to its emitter, or is destroyed.
	/// </summary>
	public static Tweeny AttachDestroyTween(GameObject go, float seconds) {
		Tweeny tween = AttachTween(go, false);
		tween.timeLeft = seconds;
		return tween;
	}

	public void MoveToWithTime(Vector3 localTarget, float time) {
		target = localTarget;
		timeLeft = time;
	}

	/// <summary>
	/// Speed is seconds per unit of distance, so the time grows with the way to go.
	/// </summary>
	public void MoveAgainTo(Vector3 localTarget, float speed) {
		MoveToWithTime(localTarget, (localTarget - transform.localPosition).magnitude * speed);
	}

	void Update() {
		if (appStatus != App.State.All && App.app.state != appStatus) {
			return;
		}
		float dt = Time.deltaTime;
		if (dt < timeLeft) {
			float part = dt / timeLeft;
			transform.localPosition += (target - transform.localPosition) * part;
			transform.localScale += (targetScale - transform.localScale) * part;
			timeLeft -= dt;
			return;
		}
		transform.localPosition = target;
		transform.localScale = targetScale;
		Destroy(this);
		if (onEnd != null) {
			onEnd();
		}
		if (!stay) {
			Leave(gameObject);
		}
	}

	public static void Leave(GameObject go) {
		EmittedGo emitted = go.GetComponent<EmittedGo>();
		if (emitted != null && emitted.emitter != null) {
			emitted.BackToEmitter();
		} else {
			Go.DestroyGameObject(go);
		}
	}
}
