/*
 * Makes an object breathe by scaling it around its starting scale with a cosine wave. With the
 * defaults, scale swings 2% each way about once per second.
 */
using UnityEngine;

public class FxPulsator : MonoBehaviour {

	Vector3 startingLocalScale;
	float alpha = 0;

	public float timeAccelerator = 6;

	public float scaleParamA = 0.02f;

	void Start () {
		startingLocalScale = transform.localScale;
	}
	
	void Update () {
		alpha+=Time.deltaTime * timeAccelerator;

		gameObject.transform.localScale = startingLocalScale * (1 + Mathf.Cos(alpha) * scaleParamA);
	}
}
