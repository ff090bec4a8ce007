/*
 * A tile unit linked to another teleport through nextTeleport, with no behaviour of its own.
 */
using UnityEngine;

public class Teleport : Unit {
    public Teleport nextTeleport;
    
 

	void Start () {
	}
	
	void Update () {
	}
}
