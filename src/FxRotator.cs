using UnityEngine;

public class FxRotator : MonoBehaviour {

	public Vector3 velocity;

	private Vector3 hertz;

	private float angle;

	void Start () {

	}
	
	void Update () {
	

		// Velocity is degrees per second on each axis; the angles grow without wrapping.
		hertz += Time.deltaTime * velocity;

		gameObject.transform.rotation = Quaternion.Euler(hertz);
	}
}
