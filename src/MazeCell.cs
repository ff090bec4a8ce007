using UnityEngine;

/// <summary>
/// One maze square with a wall flag per side (up, right, down, left). An open side is open on the
/// neighbour's facing side too.
/// </summary>
public class MazeCell {

	public static int[] dx = {0, 1, 0, -1};
	public static int[] dy = {1, 0, -1, 0};

	public MazeGrid grid;
	public Vector2 Location;
	public bool[] walls = {true, true, true, true};
	/// <summary>
	/// Steps along the maze from the cell the generator started at; -1 until it is reached.
	/// </summary>
	public int distance = -1;

	public MazeCell(MazeGrid grid, int x, int y) {
		this.grid = grid;
		Location = new Vector2(x, y);
	}

	public bool IsWallUp() { return walls[0]; }
	public bool IsWallRight() { return walls[1]; }
	public bool IsWallDown() { return walls[2]; }
	public bool IsWallLeft() { return walls[3]; }

	/// <summary>
	/// A dead end, open on one side only.
	/// </summary>
	public bool CouldBeWaitingRoom() {
		int closed = 0;
		foreach (bool wall in walls) {
			if (wall) closed++;
		}
		return closed == 3;
	}

	/// <summary>
	/// Local position of the cell centre; cells are one corridor apart, so a wall sits half a
	/// corridor from it.
	/// </summary>
	public Vector3 cellPos() {
		return grid.origin + new Vector3(Location.x, Location.y, 0) * grid.cellSize;
	}

	/// <summary>
	/// Null outside the grid.
	/// </summary>
	public MazeCell Neighbour(int side) {
		return grid.Cell((int)Location.x + dx[side], (int)Location.y + dy[side]);
	}

	/// <summary>
	/// Goes straight along the main axis of dir until a wall and returns the last cell, which is
	/// this one when the wall is right here.
	/// </summary>
	public MazeCell RaycastCell(Vector3 dir) {
		int side = Mathf.Abs(dir.x) >= Mathf.Abs(dir.y) ? (dir.x >= 0 ? 1 : 3) : (dir.y >= 0 ? 0 : 2);
		MazeCell cell = this;
		while (!cell.walls[side]) {
			cell = cell.Neighbour(side);
		}
		return cell;
	}
}
