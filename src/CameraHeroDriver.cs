/*
 * MonoBehaviour whose Start, Update and Awake callbacks do nothing.
 */
using UnityEngine;

public class CameraHeroDriver : MonoBehaviour
{
	void Start ()
	{

	}
	
	void Update ()
	{
	
	}

	void Awake() {

	}
}
