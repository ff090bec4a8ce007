/*
 * Entrance marker drawn in the editor as a green sphere.
 */
using UnityEngine;

public class Maze3StandardEntrance : Entrance
{
	void OnDrawGizmos() {
		Gizmos.color = Color.green;
		Gizmos.DrawSphere(transform.position, 5f);
	}

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
