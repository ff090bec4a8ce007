using UnityEngine;

/// <summary>
/// Sends eventName to the sage once, delay seconds after it starts running.
/// </summary>
public class EventTrigger : MonoBehaviour {

	public string eventName = "ShowLevelScreen";
	public float delay;

	void Update () {
		delay -= Time.deltaTime;
		if (delay <= 0) {
			enabled = false;
			App.app.sage.OnEvent(gameObject, eventName);
		}
	}
}
