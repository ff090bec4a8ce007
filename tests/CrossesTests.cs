/*
 * Checks the arithmetic cross scenes through the test host. Answer boxes are collected from the
 * whole active scene, named for drag commands by their name and position among boxes of that name,
 * and read back into numbers from their digit boxes. The tests play a multiplication cross by
 * dragging digits, check how numbers split into side-by-side digit boxes, check the ranges each
 * level's parameters keep, and check how a drag marks a box hot and where a drop counts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CrossesTests {

	static List<AnswerBox> Boxes() {
		// Every AnswerBox on active objects, in scene order, so Target numbers boxes the same way
		// each time it is asked.
		return Object.FindObjectsOfType<AnswerBox>().ToList();
	}

	/// <summary>The host's name for a box: NAME@N, N counting the boxes of that name in scene order.</summary>
	static string Target(AnswerBox box) {
		// The third box named 7 gives 7@3; a box not in the list gives IndexOf -1 and so @0.
		return box.name + "@" + (Boxes().Where(b => b.name == box.name).ToList().IndexOf(box) + 1);
	}

	/// <summary>The number in cell ord, from its pre-answered digit boxes.</summary>
	static int Cell(int ord) {
		// Digits join in subOrd order, so 1, 0, 5 at subOrds -2, 0, 2 read as 105; a cell with no
		// boxes or a non-digit such as * makes int.Parse throw.
		return int.Parse(string.Concat(Boxes().Where(b => b.ord == ord).OrderBy(b => b.subOrd).Select(b => b.correctValue)));
	}

	[Fact]
	public void PlaysAMultiplicationCrossByDraggingDigits() {
		Scenes.Start("multiplication");
		Program.Act("tap newGame");
		((SageMathMultiplication)App.app.sage).k = 0;
		// The ords fit a 5-wide grid read as row × 5 + column: operands at 0, 2, 10 and 12,
		// products at 4, 14, 20 and 22, the * at 1.
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 7, 10, 11, 12, 13, 14, 15, 17, 20, 22 }, Boxes().Select(x => x.ord).Distinct().OrderBy(x => x));
		Assert.Equal("*", Boxes().First(b => b.ord == 1).correctValue);
		int a = Cell(0), b = Cell(2), c = Cell(10), d = Cell(12);
		// Row products a·b and c·d sit at 4 and 14, column products a·c and b·d at 20 and 22.
		Assert.Equal(new[] { a * b, c * d, a * c, b * d }, new[] { 4, 14, 20, 22 }.Select(Cell));
		AnswerBox first = Boxes().First(x => x.isWaitingForAnswer());
		// The wrong digit always differs from the correct one: 8 when the answer is 9, else 9.
		string wrong = first.correctValue == "9" ? "8" : "9";
		Program.Act("drag " + wrong + " " + Target(first));
		Assert.Equal(1, App.app.ralvono.incorrectAnswers);
		// One wrong drag counts one incorrect answer and costs 40 points.
		Assert.Equal(-40, App.app.points.RealValue());
		foreach (AnswerBox box in Boxes().Where(x => x.isWaitingForAnswer()).ToList()) {
			Program.Act("drag " + box.correctValue + " " + Target(box));
			Assert.Equal(AnswerBox.State.userAnswered, box.state);
			// A correct drag marks the box answered, snaps the answer onto it and turns it green.
			Assert.Equal(box.transform.position, box.answer.transform.position);
			Assert.Equal(Color.green, box.answer.GetComponent<TextMesh>().color);
		}
		Assert.True(App.app.points.RealValue() > -40);
		Program.Act("wait 0.5");
		// Filling every waiting box ends the level, and half a second later level 1 is in play.
		Assert.Equal(1, App.app.sage.currentLevel);
		Assert.Equal(App.State.GameInProgress, App.app.state);
	}

	[Fact]
	public void SplitsNumbersIntoDigitBoxesSideBySide() {
		Scenes.Start("add");
		Box box = App.app.sage.boxes[0];
		AnswerBox.CreateIntegersAnswerBoxes(box, 6, 7, false);
		// The extra 2 makes 7 take two digit boxes, a leading 0 and then 7.
		AnswerBox.CreateIntegersAnswerBoxes(box, 8, 7, 2, false);
		AnswerBox.CreateIntegersAnswerBoxes(box, 16, 42, false);
		AnswerBox.CreateIntegersAnswerBoxes(box, 18, 105, false);
		string Digits(int ord) => string.Join(" ", Boxes().Where(b => b.ord == ord).Select(b => b.subOrd + ":" + b.correctValue));
		// Digits sit two subOrds apart and centred on 0: one digit at 0, two at -1 and 1, three at
		// -2, 0 and 2.
		Assert.Equal("0:7", Digits(6));
		Assert.Equal("-1:0 1:7", Digits(8));
		Assert.Equal("-1:4 1:2", Digits(16));
		Assert.Equal("-2:1 0:0 2:5", Digits(18));
		float[] xs = Boxes().Where(b => b.ord == 18).Select(b => b.transform.localPosition.x).ToArray();
		// Each step of 2 in subOrd is 34 in local x, so the outer digits of 105 sit 34 either side
		// of the middle one.
		Assert.Equal(new[] { xs[1] - 34, xs[1] + 34 }, new[] { xs[0], xs[2] });
	}

	[Fact]
	public void CrossesAddSubtractAndMultiplyByTheLevelRanges() {
		Scenes.Start("add");
		SageAdd add = (SageAdd)App.app.sage;
		// Each round fills one fresh Cross55 three times, later fills overwriting earlier ones,
		// and 200 rounds check the ranges over many fills.
		for (int i = 0; i < 200; i++) {
			var p = new Cross55();
			SageAdd.FillParametersDodawanie(0, p);
			// Level 0 addition keeps a and d at 2 or less, and its totals are plain sums.
			Assert.True(p.a <= 2 && p.d <= 2 && p.ab == p.a + p.b && p.bd == p.b + p.d && p.acSign == "+");
			SageAdd.FillParametersDodawanie(11, p);
			// Level 11 takes a in whole tens up to 50.
			Assert.True(p.a % 10 == 0 && p.a <= 50 && p.cd == p.c + p.d);
			add.FillParametersOdejmowanie(4, p);
			// Level 4 subtraction keeps a from 3 to 5 and b and c at least 1; every result is a
			// difference of its operands, and cd and bd never fall below 0.
			Assert.True(p.a >= 3 && p.a <= 5 && p.b >= 1 && p.c >= 1 && p.bdSign == "-");
			Assert.True(p.ab == p.a - p.b && p.cd == p.c - p.d && p.ac == p.a - p.c && p.bd == p.b - p.d && p.cd >= 0 && p.bd >= 0);
		}
		add.currentLevel = 4;
		add.CreateRoundPieces(4);
		// Ord 11 lies between c and d, so a level 4 round puts a minus there.
		Assert.Equal("-", Boxes().First(b => b.ord == 11).correctValue);
		Scenes.Start("multiplication");
		SageMathMultiplication mul = (SageMathMultiplication)App.app.sage;
		mul.currentLevel = 6;
		for (int i = 0; i < 100; i++) {
			var p = new Cross55();
			mul.FillParametersMnozenie(p);
			// At level 6 every factor is from 2 to 6.
			Assert.True(new[] { p.a, p.b, p.c, p.d }.All(f => f >= 2 && f <= 6) && p.ac == p.a * p.c && p.abSign == "*");
		}
		// Four calls in a row give true, false, false, true.
		Assert.Equal(new[] { true, false, false, true }, Enumerable.Range(0, 4).Select(_ => mul.BalloonsPrize()));
	}

	[Fact]
	public void DragMarksTheNearBoxHotAndDropsOnlyOnAWaitingBox() {
		Scenes.Start("add");
		Program.Act("tap newGame");
		AnswerBox box = Boxes().First(b => b.isWaitingForAnswer());
		Vector3 from = Camera.main.WorldToScreenPoint(GameObject.Find("7").transform.position);
		Vector3 to = Camera.main.WorldToScreenPoint(box.transform.position);
		// Seven frames with the button held move the pointer from the 7 to the box in sixths, the
		// last one exactly on it.
		for (int i = 0; i <= 6; i++) {
			EngineHost.SetMouse(Vector3.Lerp(from, to, i / 6f), true);
			EngineHost.Frame(Program.FrameTime);
		}
		// The dragged copy of 7 is the box's only hot answer and shows at 1.2 scale while over it.
		Answer copy = box.hotAnswers.Single();
		Assert.Equal("7(Clone)", copy.name);
		Assert.Equal(1.2f, copy.transform.localScale.x, 3);
		EngineHost.SetMouse(Camera.main.WorldToScreenPoint(box.transform.position + new Vector3(0, 60, 0)), false);
		// Released 60 above the box, the copy is removed and counts neither as wrong nor for
		// points.
		Program.Act("wait 0.5");
		Assert.Empty(box.hotAnswers);
		Assert.Null(GameObject.Find("7(Clone)"));
		Assert.Equal(0, App.app.ralvono.incorrectAnswers);
		Assert.Equal(0, App.app.points.RealValue());
		Program.Act("drag " + box.correctValue + " " + Target(box));
		Program.Act("drag 7 " + Target(box));
		// Once the box holds its correct answer, dragging 7 onto it counts no error and leaves
		// that answer, back at scale 1.
		Assert.Equal(0, App.app.ralvono.incorrectAnswers);
		Assert.Equal(box.correctValue, box.answer.value);
		Assert.Equal(1f, box.answer.transform.localScale.x, 3);
		App.app.sage.StartLevelSwitchingDirectly();
		// With no incorrect answers the switch value is 1.01; with one it is 0.02.
		Assert.Equal(1.01f, App.app.switchToNextLevel.value, 3);
		App.app.ralvono.incorrectAnswers = 1;
		App.app.sage.StartLevelSwitchingDirectly();
		Assert.Equal(0.02f, App.app.switchToNextLevel.value, 3);
	}
}
