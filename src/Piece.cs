/*
 * Wraps a text piece that the player can touch or drag. It can be created from the prefab, shown
 * as text, placed in a table layout, or turned into a static label.
 */
using UnityEngine;

public class Piece : MonoBehaviour {

	// ---------------------------------------------------

	public string value;
	public Vector3 initialPosition;
	public Touchable touchable;
	
	// ---------------------------------------------------

	public static Piece InstantiatePiece(string value) {
		// Initialises the app first, so that `App.app` and its prefabs exist before they are used.
		App.Init ();
		GameObject pieceTextGo = Instantiate(App.app.ralvono.prefabs.pieceText);
		Go.SetParentGameObject(pieceTextGo, "pieces");
		Piece piece = pieceTextGo.GetComponent(typeof(Piece)) as Piece;
		piece.value = value;
		piece.Validate ();
		piece.touchable = pieceTextGo.GetComponent(typeof(Touchable)) as Touchable;
		return piece;
	}

	/// <summary>
	/// The piece is first parented under "pieces" and then moved to `parentName`, tagged with the
	/// given lifetime, and placed at `ord` in a rows-by-cols layout.
	/// </summary>
	public static Piece CreateOnePatternAnswer(SageGo.LiveLevel liveLevel, string parentName, int ord, string answer, int rows, int cols, float width, float height, float yDelta) {
		Piece piece = Piece.InstantiatePiece (answer);
		Go.SetParentGameObject(piece.gameObject, parentName);
		SageGo.MarkAsSageGo(piece.gameObject, liveLevel);
		TableLayoutManager.SetPosition (piece.gameObject, ord, new Vector2(rows, cols), width, height, yDelta);
		return piece;
	}

	// ---------------------------------------------------

	public void Validate() {
		// The text is updated only if the object has a `TextMesh`.
		TextMesh textMesh = (TextMesh)gameObject.GetComponent (typeof(TextMesh));
		if (textMesh != null) {
			textMesh.text = value;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Records the start position and re-reads the touchable. A piece is made draggable only
		// when a sage exists and reports the value as an answer value.
		initialPosition = transform.position;
		touchable = GetComponent(typeof(Touchable)) as Touchable;
		if (App.app.sage != null) {
			touchable.isDragable = App.app.sage.IsAnswerValue (value);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Turns off duplication, dragging and tapping, so the piece only displays its value.
	/// </summary>
	internal void SetAsLabel ()
	{
		touchable.duplicateOnTouchDown = false;
		touchable.isDragable = false;
		touchable.isTapable = false;
	}
}
