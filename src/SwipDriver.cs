/*
 * MonoBehaviour with empty Start and Update callbacks.
 */
using UnityEngine;

public class SwipDriver : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{

	}
}
