/*
 * Spins an object by adding velocity times frame time to its Euler angles each frame, so velocity
 * is in degrees per second per axis.
 */
using UnityEngine;

public class FxRotator : MonoBehaviour {

	public Vector3 velocity;

	private Vector3 rotationAngles;

	private float angle;

	void Start () {

	}
	
	void Update () {
	

		rotationAngles += Time.deltaTime * velocity;

		gameObject.transform.rotation = Quaternion.Euler(rotationAngles);
	}
}
