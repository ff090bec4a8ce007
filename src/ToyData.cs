/*
 * Holds a toy sprite and its local position for display.
 */
using UnityEngine;

public class ToyData {
	public Vector3 localPosition;
	public Sprite toy;
	
	public ToyData (Vector3 localPosition, Sprite toy) {
		this.localPosition = localPosition;
		this.toy = toy;
	}
}
