/*
 * Holds serializable level counters for a maze game. FillForCurrentLevel resets the enemy list to
 * the white and yellow enemies of the sage's skin and sets ambushCount to 6, and fruitValue gives
 * 1000 per level order.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Maze2Counters {

	public int livesCount;
 	public int ambushCount;
 	public IList<GameObject> enemies;


	public void FillForCurrentLevel(Maze2Sage sage){
		if (enemies == null){
			enemies = new List<GameObject>();
		}else{
			enemies.Clear();
		}

		enemies.Add(sage.maze2skin.enemyWhite);
		enemies.Add(sage.maze2skin.enemyYellow);
		
		ambushCount = 6;
	}

	
	public int fruitValue(int levelOrd){
	    return levelOrd * 1000;
	}
	
 }
