using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A cols x rows maze, cell [0,0] at origin and the others one cellSize apart to the right and up.
/// freeCells holds the cells no actor has taken yet.
/// </summary>
public class MazeGrid {

	public int cols, rows;
	public float cellSize;
	public Vector3 origin;
	public MazeCell[] CellArray;
	public List<MazeCell> freeCells;
	public System.Random random;

	public MazeGrid(int cols, int rows, float cellSize, int seed) {
		this.cols = cols;
		this.rows = rows;
		this.cellSize = cellSize;
		random = new System.Random(seed);
		CellArray = new MazeCell[cols * rows];
		for (int y = 0; y < rows; y++) {
			for (int x = 0; x < cols; x++) {
				CellArray[y * cols + x] = new MazeCell(this, x, y);
			}
		}
		freeCells = new List<MazeCell>(CellArray);
	}

	/// <summary>
	/// Null outside the grid.
	/// </summary>
	public MazeCell Cell(int x, int y) {
		if (x < 0 || y < 0 || x >= cols || y >= rows) return null;
		return CellArray[y * cols + x];
	}

	public MazeCell localPosToMazeCell(Vector3 localPos) {
		Vector3 p = (localPos - origin) / cellSize;
		return Cell((int)Mathf.Round(p.x), (int)Mathf.Round(p.y));
	}

	/// <summary>
	/// Distances count the steps along the maze from the cell the generator started at.
	/// </summary>
	public MazeCell FarestFreeCell() {
		return FreeCellBy(1);
	}

	public MazeCell NearestFreeCell() {
		return FreeCellBy(-1);
	}

	MazeCell FreeCellBy(int sign) {
		MazeCell best = null;
		foreach (MazeCell cell in freeCells) {
			if (best == null || sign * cell.distance > sign * best.distance) best = cell;
		}
		return best;
	}

	/// <summary>
	/// A random free cell; with deadEnd only dead ends are picked. Null when there is none.
	/// </summary>
	public MazeCell RandomCell(bool deadEnd) {
		List<MazeCell> cells = freeCells.FindAll(c => !deadEnd || c.CouldBeWaitingRoom());
		return cells.Count == 0 ? null : cells[random.Next(cells.Count)];
	}
}
