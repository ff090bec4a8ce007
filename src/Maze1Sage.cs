/*
 * Builds a maze level from a random seed: the grid is sized by level and the skin's limits,
 * generated by MazeGenerator, drawn as wall objects, and then handed to every Starter under the
 * app root. A round ends once no Bonus objects remain.
 */
using UnityEngine;
using System;

public class Maze1Sage : Sage {
	public MazeSkin mazeSkin;
	public MazeGrid grid;
	public GameObject vWall, hWall, waitingRoom;
	public int seed = 3141592;
	RandomList<Color> wallColors;
	
	#region implemented abstract members of Sage

	public override MazeGrid GetMazeGrid ()
	{
		return grid;
	}
	
	public override bool LevelSuccessed ()
	{
		return true;
	}
	public override bool IsRoundCompleted ()
	{
		return Bonus.BonusesCount () <= 0f;
	}
	public override int LevelsCount ()
	{
		return 2000;
	}
	public override void CreateRoundPieces (int level)
	{
		SetWorkAreaYPositionBasedIfBannerExists ();
		App.Init ();
		sageEmitters.general.ensureReloadSprites();
		GridStarter.pluskTime = 0.7f;
		PrepareMazeGrid (level);
	}
	
	Color GetRandomWallColor() {
		// The nine-colour palette is built on the first call and reused afterwards.
		if (wallColors == null) {
			wallColors = new RandomList<Color>();
			wallColors.Add(GetColorByRGB(196, 0, 0));
			wallColors.Add(GetColorByRGB(0, 196, 0));
			wallColors.Add(GetColorByRGB(0, 0, 196));
			wallColors.Add(GetColorByRGB(256, 0, 256));
			wallColors.Add(GetColorByRGB(0, 196, 234));
			wallColors.Add(GetColorByRGB(255, 195, 0));
			wallColors.Add(GetColorByRGB(0, 166, 189));
			wallColors.Add(GetColorByRGB(148, 0, 211));
			wallColors.Add(GetColorByRGB(0, 191, 255));
			
		}
		
		wallColors.Shuffle();
		return wallColors.Random();
	}

	Color GetColorByRGB(int r, int g, int b) {
		// Dividing by 256 maps 196 to 0.765625.
		return new Color(((float)r)/256, ((float)g)/256, ((float)b)/256);
	}

	#endregion

	public void PrepareMazeGrid(int  level){
		// Overwrites the inspector seed each level with a value from 0 to 29999.
		seed = UnityEngine.Random.Range (0, 30000);
		int num_rows, num_cols;
		
		// Grows by one row and column per level up to the caps; e.g. level 4 with minRows 3 gives
		// 7 rows unless GetMaxRows() is lower.
		num_rows = Mathf.Min (level + mazeSkin.mazeParams.minRows, mazeSkin.mazeParams.GetMaxRows());
		num_cols = Mathf.Min (level + mazeSkin.mazeParams.minCols, mazeSkin.mazeParams.maxCols);

		grid = MazeGenerator.GenerateMaze 
			(seed, num_cols, num_rows, false, Vector2.zero, mazeSkin.mazeParams);
		CreateWalls ("walls");
		AddMazeActors();
	}
	
	public void AddMazeActors() {
		// The true flag includes inactive Starters; they run after the walls, once grid holds the
		// new maze.
		Starter[] starters = App.app.rootGo.GetComponentsInChildren<Starter>(true);
		foreach (Starter mazeElementActor in starters) {
			mazeElementActor.OnLevelStarted (grid);
		}
	}
	
	
	
	public void CreateWalls (string parentName) {
		// sharedMaterial changes the material itself, so every renderer using it takes this
		// colour.
		hWall.GetComponent<Renderer>().sharedMaterial.color = GetRandomWallColor ();
		float halfCorridor = mazeSkin.mazeParams.corridorSize / 2;
		Vector3 hHHalf = new Vector3(halfCorridor, 0, 0);
		Vector3 vHHalf = new Vector3(0, halfCorridor, 0);
		// Example: corridor 10 and wall 2 give horizontal walls 12 by 2 and vertical walls 2 by
		// 12.
		Vector3 hWallScale = new Vector3(mazeSkin.mazeParams.corridorSize+mazeSkin.mazeParams.wallSize
                               , mazeSkin.mazeParams.wallSize, 1);
		Vector3 vWallScale = new Vector3(mazeSkin.mazeParams.wallSize
                               , mazeSkin.mazeParams.corridorSize+mazeSkin.mazeParams.wallSize, 1);
	
		for (int i = 0; i < grid.CellArray.Length; i++) {
			string wallDescription;
			MazeCell cell = grid.CellArray[i];
			Vector3 offset = cell.cellPos ();
			
			// Names read like "[3,4]E": the cell location plus a side letter.
			wallDescription = "[" + cell.Location.x + "," + cell.Location.y + "]";
			
			if (cell.CouldBeWaitingRoom()) {
				Fxy.AddToArena (SageGo.LiveLevel.Round, waitingRoom, "w1", offset, "waitingRooms");
			}
			
			if (cell.IsWallRight()) {
				Fxy.CreateLine(vWall, parentName, (offset + hHHalf), vWallScale,
				               wallDescription + 'E');
			}
			
			if (cell.IsWallUp()) {
				Fxy.CreateLine(hWall, parentName, (offset + vHHalf), hWallScale,
				               wallDescription + 'N');				
			}
			
			// South and west walls are made only on row 0 and column 0; other cells rely on a
			// neighbour's north or east wall for that edge.
			if (cell.IsWallDown()) {
				if(cell.Location.y == 0) {
					Fxy.CreateLine(hWall, parentName, (offset - vHHalf), hWallScale,
					               wallDescription + 'S');				
				}
			}
			
			if (cell.IsWallLeft()) {
				if(cell.Location.x == 0) {
					Fxy.CreateLine(vWall, parentName, (offset - hHHalf), vWallScale,
					               wallDescription + 'W');
				}
			}
		}
	}
	

}

/// <summary>
/// Serializable lets Unity store and edit this as a nested inspector field.
/// </summary>
[Serializable]
public class Maze1Skin {
	public GameObject wallGo, hero, endPoint, extraTime, bomb;
	public MazeSkinMazeParams mazeParams;
}
