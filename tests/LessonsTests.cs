/*
 * Plays the lessons scene through the test host and checks the menu, answering, scoring, saved
 * results, the XML reading of test sets and questions, answer padding and the full version lock.
 * Start clears the full version flag and waits a second for the menu; Tap waits and finds a tile
 * by the name of its test set or test, not by object name; Answer taps the first answer of the
 * wanted correctness. The static MathForKidsSage is read after each step for the current test set,
 * test and question view.
 */
using System.Linq;
using ralvono;
using UnityEngine;
using Xunit;

public class LessonsTests {

	static MathForKidsSage Sage { get { return MathForKidsSage.GetSage(); } }

	static void Start(string root = null) {
		// Each start resets the preference, so tests run without the full version unless one sets
		// it.
		Preferences.SetBool(InAppManager.FULL_VERSION, false);
		Scenes.Start("lessons", root);
		Program.Act("wait 1");
	}

	static void Tap(string tile) {
		// Half a second lets the previous screen settle; First throws if no tile has that name.
		Program.Act("wait 0.5");
		// Test set tiles are searched before test tiles, and the tap goes to the view's object
		// name.
		Component view = Object.FindObjectsOfType<TestSetView>().Where(v => v.testSet.name == tile).Cast<Component>()
			.Concat(Object.FindObjectsOfType<TestView>().Where(v => v.test.name == tile)).First();
		Program.Act("tap " + view.name);
	}

	static AnswerView[] Answers() {
		return GameObject.Find("answers").GetComponentsInChildren<AnswerView>();
	}

	static void Answer(bool correct) {
		// Throws if no answer on screen has the wanted correctness.
		Program.Act("tap " + Answers().First(a => a.answer.IsCorrect() == correct).name);
	}

	[Fact]
	public void PlaysALessonFromTheMenuAndKeepsItsScores() {
		// Clears the saved best so the 130 read at the end comes from this run.
		Preferences.SetFloat("ralvono.test.addingbestResult", 0);
		Start();
		Tap("numbers");
		Program.Act("key escape");
		// Escape from a subset returns to the root, whose parent is null.
		Assert.Null(Sage.currentTestSet.parent);
		Tap("numbers");
		Tap("adding");
		Assert.Equal(16, GameObject.Find("puzzles").GetComponentsInChildren<QuestionView>().Length);
		Assert.Equal(3, Answers().Length);
		QuestionView first = Sage.currentQuestionView;
		Answer(true);
		// A right first answer gives 10 points, hides the question tile (alpha 0) and shows the
		// correct content in its question mark.
		Assert.Equal(10, App.app.points.RealValue());
		Assert.Equal(0, first.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(first.question.correctAnswer.content, first.questionMarkAnswerView.text1.text);

		Program.Act("tap questionView1");
		QuestionView second = Sage.currentQuestionView;
		Answer(false);
		Answer(true);
		// A wrong then right answer leaves the score at -10, 20 below the 10 before, and darkens
		// the tile to black at alpha 0.75 instead of hiding it.
		Assert.Equal(-10, App.app.points.RealValue());
		Assert.Equal(new Color(0, 0, 0, 0.75f), second.GetComponent<SpriteRenderer>().color);
		// The other 14 right answers add 140 to -10, the 130 later shown as best and last, and end
		// the test in GameFxTransition.
		for (int i = 2; i < 16; i++) {
			Program.Act("tap questionView" + i);
			Answer(true);
		}
		Assert.Equal(App.State.GameFxTransition, App.app.state);

		Start();
		Tap("numbers");
		TextMesh[] tile = Object.FindObjectsOfType<TestView>().First(v => v.test.name == "adding").GetComponentsInChildren<TextMesh>();
		// The tile's four texts are the name, best, last and an empty line.
		Assert.Equal(new[] { "adding", "best: 130", "last: 130", "" }, tile.Select(t => t.text));
	}

	[Fact]
	public void ATestOpenedAfterLeavingTheBalloonsWithTheBackKeyKeepsItsGrid() {
		Start();
		Tap("numbers");
		Tap("adding");
		for (int i = 0; i < 16; i++) {
			Program.Act("tap questionView" + i);
			Answer(true);
		}
		// The two escapes leave during the end effect; the next test must open as a normal grid:
		// no levelStarted within 3 seconds, the first tile hidden after a right answer and the
		// game still in progress.
		Program.Act("key escape");
		Program.Act("key escape");
		Tap("sums");
		QuestionView first = Sage.currentQuestionView;
		Answer(true);
		Assert.DoesNotContain("levelStarted", MatchTests.Said("wait 3"));
		Assert.Equal(0, first.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(App.State.GameInProgress, App.app.state);
	}

	[Fact]
	public void ReadsTestSetsTestsAndStatementsFromXml() {
		// Paths join element names and indices by '>', with '@' for an attribute and '_text' for
		// inner text; both b children are counted under the first a.
		XMLNode n = new XMLParser().Parse("<a x=\"1\"><b y=\"2\">t</b><b/></a>");
		Assert.Equal("1", n.GetValue("a>0>@x"));
		Assert.Equal(2, n.GetNodeList("a>0>b").Count);
		Assert.Equal("t", n.GetValue("a>0>b>0>_text"));

		TestSet root = XmlFiller.CreateTestSet("lessons");
		Assert.Equal(new[] { "numbers", "toys", "clock" }, root.subsets.Select(s => s.name));
		ralvono.Test sums = root.subsets[0].tests[1];
		Assert.Same(root, sums.testSet.parent);
		Assert.Equal("mode=dynamic", sums.sageParams);
		ralvono.Test adding = root.subsets[0].tests[0];
		// Reading the same test twice still gives 8 questions, so a second read adds no
		// duplicates.
		XmlFiller.ReadTestFromXmlNode(adding);
		XmlFiller.ReadTestFromXmlNode(adding);
		Assert.Equal(8, adding.questions.Count());
		Assert.Equal(21, XmlFiller.statementSet(adding.answerSetId).statements.Count());

		// AddQuestions appends one question from the given XML; the answer with points 1 is
		// correct, the one with points 0 incorrect.
		XmlFiller.AddQuestions(adding, new XMLParser().Parse("<ralvono.Test><questions><ralvono.Question><answers>"
			+ "<ralvono.Answer content=\"3\" points=\"1\"/><ralvono.Answer content=\"4\" points=\"0\"/></answers></ralvono.Question></questions></ralvono.Test>"), null);
		Assert.Equal(new[] { false, true }, adding.questions.Last().answers.Select(a => a.IsIncorrect()));
	}

	[Fact]
	public void PadsAnswersWithDistinctWrongStatements() {
		Start();
		Tap("numbers");
		Tap("sums");
		ralvono.Test test = Sage.currentTest;
		Assert.Equal(16, test.questions.Count());
		foreach (Question q in test.questions) {
			// Stored questions read "a + b = ?" with the sum as their only answer.
			string[] ab = q.content.Replace(" = ?", "").Split(" + ");
			Assert.Equal((int.Parse(ab[0]) + int.Parse(ab[1])).ToString(), q.answers.Single().content);
			// Padded from the dynamic statement set to 3 answers: one correct, all distinct, each
			// from 0 to 10.
			Question view = q.CopyForView(Sage, test.dynamicStatementSet, 3);
			Assert.Single(view.answers, a => a.IsCorrect());
			Assert.Equal(3, view.answers.Select(a => a.content).Distinct().Count());
			Assert.All(view.answers, a => Assert.InRange(int.Parse(a.content), 0, 10));
		}
		// Without a statement set there is nothing to pad with: the stored answer alone.
		Assert.Single(test.questions.First().CopyForView(Sage, null, 3).answers);
	}

	[Fact]
	public void EveryPolishLessonAsksSixteenDistinctWords() {
		Start("polishOrtography");
		Assert.Equal(new[] { "u-ó", "ż-rz-sz", "h-ch", "ą-om-ę-em" }, Sage.currentTestSet.subsets.Select(s => s.name));
		foreach (TestSet set in Sage.currentTestSet.subsets.ToList()) {
			Tap(set.name);
			foreach (ralvono.Test lesson in set.tests) {
				Tap(lesson.name);
				// Each lesson shows one answer button per ';'-separated item of answerValues, and
				// asks 16 questions with a '?' gap that give 16 distinct words once filled with
				// the correct answer.
				Assert.Equal(lesson.answerValues.Split(';').Length, Answers().Length);
				Assert.Equal(16, lesson.questions.Count());
				Assert.All(lesson.questions, q => Assert.Contains("?", q.content));
				Assert.Equal(16, lesson.questions.Select(q => q.content.Replace("?", q.answers.Single(a => a.IsCorrect()).content)).Distinct().Count());
				// Two escapes take a lesson back to its set, and the one after the loop leaves the
				// set, so the next subset tile is on screen.
				Program.Act("key escape");
				Program.Act("key escape");
			}
			Program.Act("key escape");
		}
	}

	[Fact]
	public void FullVersionTestsOpenTheShopAndSoonTestsNothing() {
		Start();
		Tap("numbers");
		// Without the full version this tile opens the shop; "more toys" leaves the title with no
		// current test.
		Tap("adding to 20");
		Assert.Equal(OneScreen.screenShopName, OneScreen.os.screenName);
		Program.Act("key escape");
		Program.Act("key escape");
		Tap("toys");
		Tap("more toys");
		Assert.Equal(App.screenTitleName, OneScreen.os.screenName);
		Assert.Null(Sage.currentTest);
		// With the flag set the same tile opens its test; the flag is cleared again before the
		// check.
		Preferences.SetBool(InAppManager.FULL_VERSION, true);
		Program.Act("key escape");
		Tap("numbers");
		Tap("adding to 20");
		Preferences.SetBool(InAppManager.FULL_VERSION, false);
		Assert.Equal("adding to 20", Sage.currentTest.name);
	}
}
