/*
 * Inspector slots for nine scene objects or prefabs. Start and Update are empty, so the class only
 * holds them.
 */
using UnityEngine;

public class Gedi : MonoBehaviour
{
	public GameObject hero;
	public GameObject fireballNest;
	public GameObject exit;
	public GameObject gate;
	public GameObject stone;
	public GameObject stoneVerticalWall;
	public GameObject stoneHorizontalWall;
	public GameObject revolverDoor;
	public GameObject waitingRoom;
	
	void Start ()
	{
	}
	
	void Update ()
	{
	
	}

}
