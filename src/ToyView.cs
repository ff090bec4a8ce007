using UnityEngine;

/// <summary>
/// Has no behaviour of its own; it only marks toy objects.
/// </summary>
public class ToyView : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
