using UnityEngine;

/// <summary>
/// Generated sums for the MathForKids tests whose sageParams hold mode=dynamic.
/// </summary>
public class RalvonoMathForKidsSage {

	/// <summary>
	/// Replaces the questions with 16 sums such as "3 + 4 = ?". Sums never pass max, 10 at level 0
	/// and 10 more each level. answerValues lists 0 to max, and the wrong answers are drawn from it.
	/// </summary>
	public static void CreateTest(ralvono.Test test) {
		int max = 10 * (test.level + 1);
		test.answerValues = "0";
		for (int i = 1; i <= max; i++) {
			test.answerValues += ";" + i;
		}
		test.dynamicStatementSet = new StatementSet();
		foreach (string s in test.answerValues.Split(';')) {
			test.dynamicStatementSet.statements.Add(s);
		}
		test.questions.Clear();
		for (int i = 0; i < 16; i++) {
			int a = Random.Range(0, max + 1);
			int b = Random.Range(0, max - a + 1);
			ralvono.Question q = new ralvono.Question();
			q.id = "a";
			q.test = test;
			q.ord = i.ToString();
			q.content = a + " + " + b + " = ?";
			q.answers.Add(MathForKidsSage.Answer(q, (a + b).ToString(), "1"));
			test.questions.Add(q);
		}
	}
}
