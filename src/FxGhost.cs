/*
 * Makes an object a temporary ghost: it turns semi-transparent for ghostTime seconds of game time,
 * pulses in its final seconds, then turns itself off at full opacity.
 */
using UnityEngine;

public class FxGhost : MonoBehaviour {

	public float remainingTime;
	public float ghostTime = 3.0f;
	public float invisibleAlpha = 0.3f;
	float alpha = 0;
	float timeAccelerator = 6;
	public float scaleParamA	= 1;
	public float pulseThreshold = 2;

	/// <summary>
	/// Also enables or disables this component, so Update runs only while the ghost lasts.
	/// </summary>
	public void SetEnable(bool isGhost) {
		this.enabled = isGhost;
		if (isGhost) {
			remainingTime = ghostTime;
			Go.SetAlpha(gameObject, invisibleAlpha);
		} else {
			remainingTime = 0;
			Go.SetAlpha(gameObject, 1);
		}
	}

	void Start () {
		
	}
	
	void Update () {
		// Outside active play the countdown pauses, so ghost time counts game time only.
		if (App.app.state != App.State.GameInProgress) {
			return;
		}

		remainingTime -= Time.deltaTime;

		if (remainingTime <= 0) {
			SetEnable(false);
			return;
		}

		if (remainingTime < pulseThreshold) {
			alpha+=Time.deltaTime * timeAccelerator;
			// The absolute cosine keeps alpha between 0.2 and 0.7.
			float ghostAlpha = Mathf.Abs(Mathf.Cos (alpha)) * 0.5f  + 0.2f;
			Go.SetAlpha(gameObject, ghostAlpha);
		}
	}
}
