/*
 * Maze3 game variant that, on Awake, swaps the entrance markers for skin prefabs by their index in
 * the found array. Index 0 becomes an ambush, 1 a white enemy, 5 and up dots, and 2 to 4 stay as
 * markers. The result depends on the order FindObjectsOfType returns. It then sets the state to
 * GameInProgress.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class Maze3 : Game
{
	public Maze3Skin skinmaze3;

	public override void CheckLevelState() {

	}
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void Awake() {
		Maze3StandardEntrance[] maze3StandardEntrances =  FindObjectsOfType(typeof(Maze3StandardEntrance)) as Maze3StandardEntrance[];
		for(int i = 0; i < maze3StandardEntrances.Length; ++i) {
			if(i == 0) 
				ReplaceGo(maze3StandardEntrances[i].gameObject, skinmaze3.ambush);
			if(i == 1) 
				ReplaceGo(maze3StandardEntrances[i].gameObject, skinmaze3.enemyWhite);
			if(i >= 5) 
				ReplaceGo(maze3StandardEntrances[i].gameObject, skinmaze3.dot);	
		}
		state = State.GameInProgress;
	}

	/// <summary>
	/// The replacement is added under the "dots" parent at the source's local position, then the
	/// source is destroyed.
	/// </summary>
	public static void ReplaceGo(GameObject source, GameObject dest) {
		Go.AddToScene(dest, source.transform.localPosition, "dots");
		Go.DestroyGameObject(source);
	}
}

[Serializable]
public class Maze3Skin
{
	public GameObject wallV;
	public GameObject wallH;
	public GameObject entrance;
	public GameObject turner;
	public GameObject enemy1;
	public GameObject dot;
	public GameObject ambush;
	public GameObject ambushInfo;

	public GameObject enemyWhite;
	public GameObject enemyGreen;
	public GameObject enemyYellow;
	public GameObject enemyRed;

	public GameObject superbonus;
	public List<Sprite> superbonusSprites;
}
