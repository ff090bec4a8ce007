/*
 * Places a number of actor objects into free cells of a maze grid. FillToMazeGrid gets a count
 * from HowMuch and caps it by maxInstances when that is positive. When an emitter is set, it picks
 * one sprite up front, so every actor made in one call shares it. Each pass gets a cell from
 * GetCell, which removes that cell from the grid's free cells, and then builds the actor in
 * AddActorToCell. Filling stops early once no cell comes back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActorsBoss : MonoBehaviour {
    public string info;
	public InitCellWay initCellWay;
    public enum InitCellWay{
		random,nearest,farest, randomDeadCell
	};
	
    public string howMuch;
    public int maxInstances;
    public GameObject actor ;
	public Emitter emitter;
    public bool shullfeEmitter;
    
    /// <summary>
    /// Only the branch that matches initCellWay runs. A cell it yields is taken out of
    /// grid.freeCells before it is returned.
    /// </summary>
    private MazeCell GetCell(MazeGrid grid){
		MazeCell cell = null;
		if (initCellWay == InitCellWay.farest) {
            cell = grid.FarestFreeCell();
        }
        if (initCellWay == InitCellWay.nearest) {
            cell =  grid.NearestFreeCell();
        }
        if (initCellWay == InitCellWay.random) {
            cell = grid.RandomCell(false);
        }
        if (initCellWay == InitCellWay.randomDeadCell) {
            cell = grid.RandomCell(true);
        }
        if (cell != null) {
            grid.freeCells.Remove(cell);
        }
		return cell;
	}

	private void AddActorToCell( MazeCell cell, int i, Sprite sprite){
        GameObject one = null;
		// Without an emitter, the actor prefab is spawned at the cell position. With one, a pooled
		// object is taken, given the shared sprite, placed under "actors" and moved to the cell.
		if ( emitter == null ){
			one = Fxy.ThrowInRoundSageGo("actors", actor, cell.cellPos());
		}else{
		    one  = emitter.GetOne().gameObject;
 		    one.GetComponent<SpriteRenderer>().sprite = sprite;
			
			Go.SetParentGameObjectAtZero(one, "actors");
			one.transform.localPosition = cell.cellPos();
		}
		
        // The loop index is appended to the name, so actors of one fill differ by index; a name
        // "x" at i = 2 becomes "x2".
        one.name += i.ToString();
        MazeDriverB  mazeDriver = one.GetComponent<MazeDriverB>();
        if (mazeDriver != null ) mazeDriver.grid = cell.grid;
   
	}

    
    /// <summary>
    /// Maps the howMuch keyword to a count. For example, "levelOrdMinus1" at level order 3 gives 2,
    /// and any unknown text gives 1.
    /// </summary>
    public int HowMuch(MazeGrid grid){
		if ("levelOrd".Equals(howMuch)) return  App.app.sage.LevelOrd();
		if ("levelOrdMinus1".Equals(howMuch)) return  App.app.sage.LevelOrd() -1;
		if ("onePlusLevel".Equals(howMuch)) return  App.app.sage.LevelOrd() +1;
		if ("fullfill".Equals(howMuch)) return grid.freeCells.Count ;
		return 1;
	}
    
    public void FillToMazeGrid(MazeGrid grid){
    	Debug.Log("boss: "+info);
    	int ile = HowMuch(grid);
 		// A maxInstances of zero or less means no cap; maxInstances 5 with 8 requested gives 5.
 		if ( maxInstances>0 && maxInstances < ile){
			ile = maxInstances;
		}
		Sprite sprite = null;
		if (emitter != null){
			emitter.ensureReloadSprites();
            if (shullfeEmitter){
                sprite  = emitter.sprites.Random();
            }else{
                sprite  = emitter.sprites.lastUsed;
            }
		}
		
 		for(int i=0; i<ile; i++){
			MazeCell cell = GetCell(grid);
			if (cell == null) return;
		    AddActorToCell(cell, i, sprite);
		}
	}

	void Start () { 
	}
	void Update () {
	}
	
}
