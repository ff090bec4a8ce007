/*
 * Starts the wordsearch scene, begins a game and checks the first level's layout: two word pieces
 * side by side in the answer area and 64 letter pieces in box1 on an 8-by-8 grid. It then checks
 * that a tap or a drag on these pieces leaves both the board and the game state unchanged.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WordSearchTests {

	static Vector3[] Cells() {
		// Local positions in the order GetComponentsInChildren returns them, so two calls can be
		// compared element by element.
		return GameObject.Find("box1").GetComponentsInChildren<Piece>().Select(p => p.transform.localPosition).ToArray();
	}

	[Fact]
	public void ALevelShowsTheWordsAndAnEightByEightBoardOfTappableLetters() {
		Scenes.Start("wordsearch");
		Program.Act("tap newGame");
		Assert.Equal(300, GameObject.Find("sageStuff").transform.localPosition.y);
		Piece[] words = GameObject.Find("answersArea").GetComponentsInChildren<Piece>();
		Assert.Equal(new[] { "tomato", "carrot" }, words.Select(p => p.GetComponent<TextMesh>().text));
		Assert.True(words[0].transform.position.x < words[1].transform.position.x);
		Assert.Equal(words[0].transform.position.y, words[1].transform.position.y);
		Assert.All(words, p => Assert.Equal(App.app.sage.sageColors.answerPredefined, p.GetComponent<TextMesh>().color));

		Piece[] letters = GameObject.Find("box1").GetComponentsInChildren<Piece>();
		Assert.Equal(64, letters.Length);
		Assert.All(letters, p => Assert.Equal("A", p.GetComponent<TextMesh>().text));
		Vector3[] cells = Cells();
		// Column centres are 75 units apart and symmetric about zero, the centres of eight 75-unit
		// cells spanning -300 to 300.
		Assert.Equal(new[] { -262.5f, -187.5f, -112.5f, -37.5f, 37.5f, 112.5f, 187.5f, 262.5f }, cells.Select(c => c.x).Distinct().OrderBy(v => v));
		// Rows use the same eight values as columns, and 64 distinct positions mean each grid cell
		// holds exactly one letter.
		Assert.Equal(cells.Select(c => c.x).Distinct().OrderBy(v => v), cells.Select(c => c.y).Distinct().OrderBy(v => v));
		Assert.Equal(64, cells.Distinct().Count());

		// The words take no touch; a letter's tap reaches Sage.OnTap, which logs it; a drag moves nothing.
		Assert.Equal("", MatchTests.Said("tap pieceText(Clone)"));
		Assert.Contains("Sage.nie obsluzono tap: letter", MatchTests.Said("tap box1"));
		Program.Act("drag box1 answersArea");
		Assert.Equal(cells, Cells());
		// After the wait the game is still in progress at round 0, so neither the tap nor the drag
		// ended a round.
		Program.Act("wait 2");
		Assert.Equal(App.State.GameInProgress, App.app.state);
		Assert.Equal(0, App.app.round.value);
	}
}
