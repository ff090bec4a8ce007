using UnityEngine;

/// <summary>
/// A rectangular area of the play screen whose children are laid out in a rows x cols grid.
/// </summary>
public class Box : MonoBehaviour {

	public Vector3 area;
	/// <summary>
	/// Rows in x, columns in y.
	/// </summary>
	public Vector2 grid = new Vector2(1, 1);
	public GameObject backgroundGo;
	public GameObject boxFillGo;
}
