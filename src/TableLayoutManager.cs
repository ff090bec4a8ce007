using UnityEngine;

/// <summary>
/// Lays pieces out in a grid centred on their parent: column 0 is on the left and row 0 on top.
/// Only x and y are set; z is kept.
/// </summary>
public class TableLayoutManager {

	static Vector3 Cell(int col, int row, int cols, int rows, float cellWidth, float cellHeight) {
		return new Vector3((col - (cols - 1) / 2f) * cellWidth, ((rows - 1) / 2f - row) * cellHeight, 0);
	}

	static void Place(GameObject go, Vector3 localPosition) {
		Go.SetLocalXY(go, localPosition.x, localPosition.y);
	}

	/// <summary>
	/// The centre of cell number ord (row by row) of a cols x rows grid filling width x height,
	/// shifted by x, y.
	/// </summary>
	public static Vector3 GetPosition(int ord, int cols, int rows, float width, float height, float x, float y) {
		return Cell(ord % cols, ord / cols, cols, rows, width / cols, height / rows) + new Vector3(x, y, 0);
	}

	/// <summary>
	/// Cell number ord of a grid of (rows, cols) filling width x height, moved up by yDelta.
	/// </summary>
	public static void SetPosition(GameObject go, int ord, Vector2 rowsCols, float width, float height, float yDelta = 0) {
		Place(go, GetPosition(ord, (int)rowsCols.y, (int)rowsCols.x, width, height, 0, yDelta));
	}

	public static void SetPosition(GameObject go, int col, int row, int cols, int rows, float cellSize) {
		SetPosition2(go, col, row, cols, rows, cellSize, cellSize);
	}

	public static void SetPosition2(GameObject go, int col, int row, int cols, int rows, float cellWidth, float cellHeight) {
		Place(go, Cell(col, row, cols, rows, cellWidth, cellHeight));
	}

	/// <summary>
	/// The old argument order: row before column.
	/// </summary>
	public static void SetPosition_Deprecated(GameObject go, int row, int col, int cols, int rows, float cellSize) {
		SetPosition(go, col, row, cols, rows, cellSize);
	}
}
