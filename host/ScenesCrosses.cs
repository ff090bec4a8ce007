// The Crosses scene: a 5 x 5 cross of sums or products in "diagram", whose results are filled by
// dragging digits from the palette in the answers area.
using UnityEngine;

public static partial class Scenes {

	static void BuildAdd() {
		BuildCross(BuildApp<SageAdd>());
	}

	static void BuildMultiplication() {
		BuildCross(BuildApp<SageMathMultiplication>());
	}

	static void BuildCross(Sage sage) {
		Box diagram = Make("diagram", GameObject.Find("screenPlay"), -250, -20).AddComponent<Box>();
		diagram.grid = new Vector2(5, 5);
		diagram.area = new Vector3(500, 500, 1);
		AnswerPieces(sage, 200, 40);
		FinishApp(sage);
	}

	/// <summary>
	/// What the answer pieces need, shared with the clock: the answer and answer box prefabs, the
	/// colours, and the palette of digits "0".."9" (2 rows of 5 from x, y) that copy on touch.
	/// </summary>
	static void AnswerPieces(Sage sage, float x, float y) {
		App app = GameObject.Find("app").GetComponent<App>();
		GameObject answer = Prefab("answer");
		Text(answer, "");
		answer.AddComponent<Answer>();
		GameObject piece = Prefab("pieceText");
		Text(piece, "");
		Box2D(piece, 60, 60);
		piece.AddComponent<Touchable>().duplicateOnTouchDown = true;
		piece.AddComponent<Piece>();
		piece.AddComponent<Answer>();
		app.ralvono.prefabs.answer = answer;
		app.ralvono.prefabs.pieceText = piece;
		GameObject box = Prefab("answerBox");
		Sprited(box, "answerBoxEmpty");
		box.AddComponent<AnswerBox>();
		sage.sagePrefabs.answerBox = box;
		sage.sageColors.answerPredefined = new Color(0.2f, 0.4f, 1f);
		GameObject area = Make(Answer.ansersAreaGoName, GameObject.Find("screenPlay"), x, y);
		for (int i = 0; i < 10; i++) {
			GameObject digit = (GameObject)Object.Instantiate(piece, Vector3.zero, Quaternion.identity);
			digit.name = i.ToString();
			digit.transform.parent = area.transform;
			digit.transform.localPosition = new Vector3(80 * (i % 5), -80 * (i / 5), 0);
			digit.GetComponent<TextMesh>().text = digit.name;
			digit.GetComponent<Piece>().value = digit.name;
			digit.GetComponent<Answer>().value = digit.name;
		}
	}
}
