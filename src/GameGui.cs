/*
 * MonoBehaviour with empty Start and Update callbacks.
 */
using UnityEngine;

public class GameGui : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
