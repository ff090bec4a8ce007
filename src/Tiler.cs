/// <summary>
/// Fixed-size 2D grid of T indexed as [col, row]. Indices outside cols or rows throw
/// IndexOutOfRangeException, and Clear resets every cell to default(T).
/// </summary>
public class Tiler<T> {
	public int cols;
	public int rows;
	
	T[,] tiles;
	
	public Tiler(int cols, int rows) {
		this.cols = cols;
		this.rows = rows;
		
		tiles = new T[cols, rows];
	}
	
	public T Get(int col, int row) {
		return tiles[col,row];
	}
	
	public void Set(int col, int row, T value) {
			tiles[col, row] = value;
	}

	public void Clear() {
		for(int c = 0; c < cols; c++)
			for(int r = 0; r < rows; r++)
				tiles[c,r] = default(T);
	}
}
