/*
 * Escape in the levels-entrances scene loads the gediTitle scene.
 */
using UnityEngine;

public class LevelsEntrancesScene : MonoBehaviour
{
	void Start ()
	{	
	}
	
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("gediTitle");
		}
	}
}
