// The WordSearch scene: two words to find shown above an 8 x 8 board of letters.
using UnityEngine;

public static partial class Scenes {

	static void BuildWordSearch() {
		SageWordSearch sage = BuildApp<SageWordSearch>();
		sage.sageColors.answerPredefined = new Color(0.2f, 0.4f, 1f);
		GameObject stuff = Make(Sage.sageStuffGoName, GameObject.Find("screenPlay"));
		Make(Answer.ansersAreaGoName, stuff, 0, 40);
		GameObject piece = Prefab("pieceText");
		Text(piece, "");
		Box3D(piece, 75, 75); // a whole 75 x 75 cell, so box1's centre touches a letter
		Touchable t = piece.AddComponent<Touchable>();
		t.isTapable = true;
		t.tapEvent = "letter";
		t.tapEventV1 = "";
		piece.AddComponent<Piece>();
		App app = GameObject.Find("app").GetComponent<App>();
		app.ralvono.prefabs.pieceText = piece;
		FinishApp(sage);
	}
}
