// The Lessons scene: menu tiles of test sets and tests on the title screen, and on the play screen
// a 4 x 4 grid of covered questions beside the open question's content and answer bubbles. The
// root test set is the skin's ("lessons"), or the host's second word (e.g. polishOrtography).
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes {

	static void BuildLessons() {
		// BuildApp runs first, so every Find below (newGame, screenPlay, emitters, points and the
		// rest) meets an object it made.
		MathForKidsSage sage = BuildApp<MathForKidsSage>();
		// With no second word the root set is lessons; only polishOrtography also sets the
		// language to pl.
		string root = Arg ?? "lessons";
		if (root == "polishOrtography") {
			sage.language = "pl";
		}
		GameObject highlighter = Prefab("questionViewHighlighter");
		Sprited(highlighter, "highlighter");
		sage.skin = new MathForKidsSageSkin {
			rootTestSetId = root, bubbleSize = 100, backgroundPuzzleSprites = Sprites("puzzle", 4),
			answerUntouched = Sprite("answerUntouched"), answerCorrect = Sprite("answerCorrect"),
			answerIncorrect = Sprite("answerIncorrect"), answerCorrectConfetti = Sprite("star"),
			questionViewHighlighter2 = highlighter
		};

		// The menu replaces the title's new game and best buttons.
		GameObject.Find("newGame").SetActive(false);
		GameObject.Find("goToHiScores").SetActive(false);
		// menuTiles is the target name that the test and test set emitters below are given.
		Make("menuTiles", GameObject.Find("screenTitle"), 0, 150);

		GameObject play = GameObject.Find("screenPlay");
		GameObject left = Make("playLeftColumn", play, -300, -30);
		Sprited(Make("puzzleImage", left), "puzzle");
		// puzzles, questionContent and answers are the target names that the question, toy and
		// answer emitters are given below.
		Make("puzzles", left, 0, 0, -1);
		GameObject right = Make("playRightColumn", play, 320, 0);
		GameObject content = Make("questionContent", right, 0, 120);
		Make("answers", right, 0, -220);
		// The clock counter never ticks; its hour and minute hands each listen to it through a
		// CounterListener.
		Counter clock = MakeCounter("clockTime", content, 0, Counter.TickingMode.None, App.State.GameInProgress);
		foreach (ClockHand.Type type in new[] { ClockHand.Type.Hour, ClockHand.Type.Minute }) {
			// The names come from the enum, giving HourHand and MinuteHand.
			GameObject hand = Make(type + "Hand", clock.gameObject);
			Sprited(hand, "clockHand");
			hand.AddComponent<ClockHand>().type = type;
			CounterListener l = hand.AddComponent<CounterListener>();
			l.counter = clock;
			l.normalColor = Color.white;
		}

		// TapPrefab boxes are size by 0.7 size: question and answer views 100 by 70, tests 200 by
		// 140, test sets 250 by 175 and toys 50 by 35.
		GameObject question = TapPrefab("questionView", "question", 100);
		Sprited(question, "cover");
		question.AddComponent<ralvono.QuestionView>().toysViews = new List<EmittedGo>();

		GameObject answer = TapPrefab("answerView", "answerView", 100);
		answer.AddComponent<ralvono.AnswerView>();
		foreach (string part in new[] { "background", "toy1", "toy2" }) {
			Sprited(Make(part, answer), part);
		}
		Text(Make("text1", answer), "");
		Text(Make("text2", answer), "");

		GameObject test = TapPrefab("testView", "test", 200);
		Sprited(test, "testTile");
		test.AddComponent<TestView>();
		// The four captions step down 30 from 45: 45, 15, -15 and -45.
		string[] labels = { "name", "scoreBest", "scoreLast", "fullVersionLabel" };
		for (int i = 0; i < labels.Length; i++) {
			Text(Make(labels[i], test, 0, 45 - 30 * i), "");
		}

		GameObject testSet = TapPrefab("testSetView", "testSet", 250);
		Sprited(testSet, "testSetTile");
		testSet.AddComponent<TestSetView>();
		Text(Make("name", testSet), "");

		GameObject toy = TapPrefab("toyView", "toyView", 50);
		Sprited(toy, "toy");
		toy.AddComponent<ToyView>();

		GameObject emitters = GameObject.Find("emitters");
		MakeEmitter("QuestionViewsEmitter", emitters, question, "puzzles");
		MakeEmitter("AnswerViewsEmitter", emitters, answer, "answers");
		MakeEmitter("TestViewsEmitter", emitters, test, "menuTiles");
		MakeEmitter("TestSetViewsEmitter", emitters, testSet, "menuTiles");
		// Only the toys emitter gets a sprite set: twelve toy sprites.
		MakeEmitter("ToysEmitter", emitters, toy, "questionContent", Sprites("toy", 12));

		// What the Unity scene holds serialized: App's counters, before the editor's step.
		App app = GameObject.Find("app").GetComponent<App>();
		// BuildApp made points and timer under counters.
		app.points = GameObject.Find("points").GetComponent<Counter>();
		app.timer = GameObject.Find("timer").GetComponent<Counter>();
		FinishApp(sage);
	}

	static GameObject TapPrefab(string name, string tapEvent, float size) {
		GameObject go = Prefab(name);
		Box3D(go, size, size * 0.7f);
		Touchable t = go.AddComponent<Touchable>();
		t.isTapable = true;
		t.tapEvent = tapEvent;
		// t sits on go, so this returns the prefab itself.
		return t.gameObject;
	}
}
