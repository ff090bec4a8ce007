using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds perfect mazes, with exactly one way between any two cells.
/// </summary>
public static class MazeGenerator {

	/// <summary>
	/// Depth-first backtracker from the start cell, so the same seed gives the same maze. Cells are
	/// one corridor apart; centered puts the middle of the maze at the local origin, otherwise cell
	/// [0,0] sits there.
	/// </summary>
	public static MazeGrid GenerateMaze(int seed, int cols, int rows, bool centered, Vector2 start, MazeSkinMazeParams mazeParams) {
		MazeGrid grid = new MazeGrid(cols, rows, mazeParams.corridorSize, seed);
		if (centered) {
			grid.origin = new Vector3(1 - cols, 1 - rows, 0) * (mazeParams.corridorSize / 2);
		}

		MazeCell first = grid.Cell((int)start.x, (int)start.y);
		first.distance = 0;
		Stack<MazeCell> way = new Stack<MazeCell>();
		way.Push(first);
		List<int> sides = new List<int>();
		while (way.Count > 0) {
			MazeCell cell = way.Peek();
			sides.Clear();
			for (int side = 0; side < 4; side++) {
				MazeCell n = cell.Neighbour(side);
				if (n != null && n.distance < 0) sides.Add(side);
			}
			// A cell with no unvisited neighbour is done; step back along the way.
			if (sides.Count == 0) {
				way.Pop();
				continue;
			}
			int s = sides[grid.random.Next(sides.Count)];
			MazeCell next = cell.Neighbour(s);
			cell.walls[s] = false;
			next.walls[(s + 2) % 4] = false;
			next.distance = cell.distance + 1;
			way.Push(next);
		}
		return grid;
	}
}
