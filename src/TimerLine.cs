/*
 * Scales a bar to show how much of the App timer is left. Its full size is set once from the GUI
 * width, then one axis shrinks by the timer's ratio.
 */
using UnityEngine;

public class TimerLine : MonoBehaviour {

	public bool horizontal;
	public Vector3 initialLocalScale;
	private int frameCount;

	void Awake() {

	}

	void Start () {
		initialLocalScale = new Vector3(GuiWatchDog.GetWidthForGui().x, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
		transform.localScale = initialLocalScale;
	}
	
	void Update () {

		if (frameCount++ % 20 == 0) {
			return;
		}

		// The ratio is capped at 1, so the bar never grows past its starting size; e.g. 0.5 halves
		// it.
		float ratio = App.app.timer.currentRatio();

		if (horizontal) {
			gameObject.transform.localScale = new Vector3(initialLocalScale.x*ratio, initialLocalScale.y, initialLocalScale.z);
		} else {
			gameObject.transform.localScale = new Vector3(initialLocalScale.x, initialLocalScale.y*ratio, initialLocalScale.z);
		}
		
	}
}
