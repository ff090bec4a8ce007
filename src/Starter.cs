/*
 * Base level-setup hook. Subclasses override OnLevelStarted to populate the grid, and
 * PrelevelSprites, which defaults to an empty list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Starter : MonoBehaviour {

	public string info;

	public virtual void OnLevelStarted(MazeGrid grid) {
	}

	public string prelevelParentName;	
		
	public virtual IList<GameObject> PrelevelSprites() {
		return new List<GameObject>();
	}
			
	void Start () {
		
	}
	
	void Update () {
		
	}
}
