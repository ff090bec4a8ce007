using System;

/// <summary>
/// Maze size limits in cells, and the corridor (the distance between cell centres) and wall
/// thickness in local units.
/// </summary>
[Serializable]
public class MazeSkinMazeParams {
	public int minRows = 3;
	public int minCols = 4;
	public int maxRows = 9;
	public int maxCols = 17;
	public float corridorSize = 64;
	public float wallSize = 8;

	public int GetMaxRows() {
		return maxRows;
	}
}
