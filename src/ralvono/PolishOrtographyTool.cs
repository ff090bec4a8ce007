/*
 * Builds Polish spelling drills in code instead of XML. DynamicTestSet creates a fixed tree of
 * four child sets with numbered lessons, and CreateTest fills one lesson with 16 questions. Words
 * come from the "words" text resource, which InitAllWords loads once and sorts into static lists
 * by the letters each word contains. Each lesson takes a slice of those lists chosen by its level
 * and hides the tested spelling in each word with "?". It then adds one answer per choice, scored
 * "1" for the correct choice and "0" otherwise. The choices also become the lesson's dynamic
 * statement set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ralvono
{
	public class PolishOrtographyTool {
		
		/// <summary>
		/// These are semicolon-separated choices. SixteenWordsWith and AddAnswerToQuestion identify
		/// a lesson's kind by exact string comparison with its answerValues.
		/// </summary>
		static public string ValuesU = "u;ó";
		static public string ValuesH = "h;ch";
		static public string ValuesRZ = "rz;sz;ż";
		static public string ValuesAOn = "ą;on;om";
		static public string ValuesEEn = "ę;en;em";
		/// <summary>
		/// These lists are null until InitAllWords runs.
		/// </summary>
		public static IList<string> allWords;
		public static IList<string> hWords;
		public static IList<string> chWords;
		public static IList<string> uWords;
		public static IList<string> oWords;
		public static IList<string> rzWords;
		public static IList<string> szWords;
		public static IList<string> zWords;
		public static IList<string> aeWords;
		

		public static TestSet DynamicTestSet (string testSetId) {
			TestSet testSet = new TestSet();
			testSet.id = "noId";
			testSet.name = "dynamic";
			testSet.ord = "1";
			testSet.parent = null;
			// The lesson counts 9, 9, 8 and 7 must fit the word lists; for example, the last u-ó
			// lesson (level 8) reads indices 64..71 of uWords and oWords.
			AddTestSet(testSet, 9, 0, "u-ó", ValuesU);
			AddTestSet(testSet, 9, 1, "ż-rz-sz", ValuesRZ);
			AddTestSet(testSet, 8, 2, "h-ch", ValuesH);
			AddTestSet(testSet, 7, 3, "ą-om-ę-em", ValuesAOn);

			return testSet;
		}

		private static void AddTestSet(TestSet parent, int howMuch, int ord, string name, string answerValues) {
			TestSet childSet = new TestSet();
			childSet.id = "noId";
			childSet.name = name;
			childSet.ord = ord.ToString();
			childSet.parent = parent;
			parent.subsets.Add(childSet);
			string productId = "free";
			for (int i = 0; i < howMuch; i++) {
				// Since i is always below 10000 here, every lesson gets "free".
				productId = i < 10000 ? "free" : "fullVersion";
				// The id, for example "u-ó0", keys the saved best and last scores, so renaming a set
				// loses earlier results.
				Test t = new Test(name+i.ToString());
				t.ord = i.ToString();
				t.testSet = childSet;
				t.name = "lekcja " + (i + 1);
				t.sageParams = "PolishOrtography";
				t.answerValues = answerValues;
				// Each lesson's statement set is its own choices, so Test.GetStatementSet returns
				// it instead of loading XML.
				t.dynamicStatementSet = new StatementSet();
				string[] choices = answerValues.Split(';');
				foreach (var s in choices) {
					t.dynamicStatementSet.statements.Add(s);
				}
				// The level equals the lesson index and selects which slice of the word lists the
				// lesson uses.
				t.level = i;
				t.visualType = Test.questionMark;
				t.productId = productId;

				childSet.tests.Add(t);
			}
		}

		public static void InitAllWords () {
			if (allWords != null) return;
			allWords = TextAssetLines("words");
			hWords = new List<string>();
			chWords = new List<string>();
			uWords = new List<string>();
			oWords = new List<string>();
			rzWords = new List<string>();
			szWords = new List<string>();
			zWords = new List<string>();


			foreach (var word in allWords) {
				// A word containing "ch" goes only to chWords. Other lists can overlap; for
				// example, a word with both "u" and "ó" lands in uWords and oWords.
				if (word.Contains("h") && ! word.Contains("ch")) {
					hWords.Add(word);
				}
				if (word.Contains("ch")) {
					chWords.Add(word);
				}
				if (word.Contains("u")) {
					uWords.Add(word);
				}
				if (word.Contains("ó")) {
					oWords.Add(word);
				}
				if (word.Contains("rz")) {
					rzWords.Add(word);
				}
				if (word.Contains("sz")) {
					szWords.Add(word);
				}
				if (word.Contains("ż")) {
					zWords.Add(word);
				}

			}
			// Logs each list's size divided by the number of words one lesson takes from it (8, 7,
			// or 2 for sz), which shows how many lessons each list can supply.
			Debug.Log("u: "+uWords.Count+"(8: "+((float)uWords.Count/8)+") ó: "+oWords.Count+"(8: "+((float)oWords.Count/8)+") h: "+hWords.Count+"(8: "+((float)hWords.Count/8)+") ch: "+chWords.Count+"(8: "+((float)chWords.Count/8)+") sz: "+szWords.Count+"("+((float)szWords.Count/2)+") ż: "+zWords.Count+"(7: "+((float)zWords.Count/7)+") rz: "+rzWords.Count+"(7: "+((float)rzWords.Count/7)+")");
		}

		/// <summary>
		/// Clears earlier questions, so calling it again replaces them. It needs SixteenWordsWith
		/// to return at least 16 words, otherwise words[i] throws.
		/// </summary>
		internal static void CreateTest (Test test) {

			InitAllWords();
			IList<string> words = SixteenWordsWith(test);
			test.questions.Clear();
			for (var i = 0; i < 16; i++) {				
				AddQuestion(test, words[i], i);
			}
		}

		public static string[] TextAssetLines(string fileName) {
			Debug.Log(" load file "+fileName);
			TextAsset words = Resources.Load(fileName) as TextAsset;
			string oneString = words.ToString();
			// Splits only on '\n': a trailing newline yields an empty last entry, and CRLF line
			// ends leave '\r' on each word.
			return oneString.Split('\n');
		}


		/// <summary>
		/// Example: u-ó level 2 takes uWords[16..23] and oWords[16..23]. The rz lesson at level 2
		/// takes rzWords[14..20], zWords[14..20] and szWords[4..5], 16 in all. The result is
		/// shuffled so the kinds mix.
		/// </summary>
		private static IList<string> SixteenWordsWith(Test test) {
			IList<string> newWords = new List<string>();
			if (ValuesU.Equals(test.answerValues)) {
				int firstIndex = test.level * 8;
				for (var i = firstIndex; i < firstIndex + 8; i++) {
					newWords.Add(uWords[i]);
				}
				for (var i = firstIndex; i < firstIndex + 8; i++) {
					newWords.Add(oWords[i]);
				}
			}
			
			if (ValuesAOn.Equals(test.answerValues)) {
				PolishOrtographyLessons.AddWordsWithAOnEEn(newWords, test);
			}
			
			if (ValuesRZ.Equals(test.answerValues)) {
				int firstIndex = test.level * 7;
				for (var i = firstIndex; i < firstIndex + 7; i++) {
					newWords.Add(rzWords[i]);
				}
				for (var i = firstIndex; i < firstIndex + 7; i++) {
					newWords.Add(zWords[i]);
				}
				for (var i = test.level * 2; i < test.level * 2 + 2; i++) {
					newWords.Add(szWords[i]);
				}
			}
		
			if (ValuesH.Equals(test.answerValues)) {
				int firstIndex = test.level * 8;
				for (var i = firstIndex; i < firstIndex + 8; i++) {
					newWords.Add(hWords[i]);
				}
				for (var i = firstIndex; i < firstIndex + 8; i++) {
					newWords.Add(chWords[i]);
				}
			}
			Randomizer.ShuffleList(ref newWords);
			
			return newWords;
		}

		private static void AddQuestion (Test test, string word, int ord) {
			Question q = new Question();
			q.id = "a";
			q.test = test;
			q.ord = ord.ToString();
			// Keeps the answers in the fixed order added below, because Question.CopyForView skips
			// its shuffle.
			q.shuffleAnswers = false;
			q.answerSetId = test.answerSetId;

			AddAnswerToQuestion (q, word);

			test.questions.Add(q);
		}

		private static void AddAnswerToQuestion (Question question, string word) {
			// "ó" is tested before "u", so a word containing both becomes an ó question.
			if (ValuesU.Equals(question.test.answerValues)) {
				if (word.Contains("ó")) {
					question.content = ZrobPytanie(word, "ó");
					question.answers.Add(Answer(question, "u", "0"));
					question.answers.Add(Answer(question, "ó", "1"));
				} else if (word.Contains("u")) {
					question.content = ZrobPytanie(word, "u");
					question.answers.Add(Answer(question, "u", "1"));
					question.answers.Add(Answer(question, "ó", "0"));
				}
			}
			
			// The first match wins in the order ż, rz, sz, so a word from rzWords that also
			// contains "ż" is asked about "ż".
			if (ValuesRZ.Equals(question.test.answerValues)) {
				if (word.Contains("ż")) {
					question.content = ZrobPytanie(word, "ż");
					question.answers.Add(Answer(question, "ż", "1"));
					question.answers.Add(Answer(question, "rz", "0"));
					question.answers.Add(Answer(question, "sz", "0"));
				} else if (word.Contains("rz")) {
					question.content = ZrobPytanie(word, "rz");
					question.answers.Add(Answer(question, "ż", "0"));
					question.answers.Add(Answer(question, "rz", "1"));
					question.answers.Add(Answer(question, "sz", "0"));
				} else if (word.Contains("sz")) {
					question.content = ZrobPytanie(word, "sz");
					question.answers.Add(Answer(question, "ż", "0"));
					question.answers.Add(Answer(question, "rz", "0"));
					question.answers.Add(Answer(question, "sz", "1"));
				}
			}
		
			// "ch" must be tested first because every word containing "ch" also contains "h".
			if (ValuesH.Equals(question.test.answerValues)) {
				if (word.Contains("ch")) {
					question.content = ZrobPytanie(word, "ch");
					question.answers.Add(Answer(question, "h", "0"));
					question.answers.Add(Answer(question, "ch", "1"));
				} else if (word.Contains("h")) {
					question.content = ZrobPytanie(word, "h");
					question.answers.Add(Answer(question, "h", "1"));
					question.answers.Add(Answer(question, "ch", "0"));
				}
			}
			
			// The first match wins in the order ą, on, om, ę, en, em. Answers keep a fixed layout:
			// on, ą, om for the first three cases and en, ę, em for the last three.
			if (ValuesAOn.Equals(question.test.answerValues)) {
				if (word.Contains("ą")) {
					question.content = ZrobPytanie(word, "ą");
					question.answers.Add(Answer(question, "on", "0"));
					question.answers.Add(Answer(question, "ą", "1"));
					question.answers.Add(Answer(question, "om", "0"));
				} else if (word.Contains("on")) {
					question.content = ZrobPytanie(word, "on");
					question.answers.Add(Answer(question, "on", "1"));
					question.answers.Add(Answer(question, "ą", "0"));
					question.answers.Add(Answer(question, "om", "0"));
				} else if (word.Contains("om")) {
					question.content = ZrobPytanie(word, "om");
					question.answers.Add(Answer(question, "on", "0"));
					question.answers.Add(Answer(question, "ą", "0"));
					question.answers.Add(Answer(question, "om", "1"));
				} else if (word.Contains("ę")) {
					question.content = ZrobPytanie(word, "ę");
					question.answers.Add(Answer(question, "en", "0"));
					question.answers.Add(Answer(question, "ę", "1"));
					question.answers.Add(Answer(question, "em", "0"));
				} else if (word.Contains("en")) {
					question.content = ZrobPytanie(word, "en");
					question.answers.Add(Answer(question, "en", "1"));
					question.answers.Add(Answer(question, "ę", "0"));
					question.answers.Add(Answer(question, "em", "0"));
				} else if (word.Contains("em")) {
					question.content = ZrobPytanie(word, "em");
					question.answers.Add(Answer(question, "en", "0"));
					question.answers.Add(Answer(question, "ę", "0"));
					question.answers.Add(Answer(question, "em", "1"));
				} 
			}

		}

		/// <summary>
		/// Hides the first occurrence of letters, so ("góra", "ó") gives "g?ra". letters must be in word,
		/// otherwise IndexOf returns -1 and Substring throws. Callers test Contains first.
		/// </summary>
		private static string ZrobPytanie(string word, string letters) {
			int i = word.IndexOf(letters);
			return word.Substring(0, i) + "?" + word.Substring(i+letters.Length);
		}

		/// <summary>
		/// Every answer shares the same id and ord, so only points tell the correct answer apart.
		/// </summary>
		private static Answer Answer (Question question,
									  string content,
									  string points) {
			return new Answer() {
				id = "id-x",
				question = question,
				ord = "1",
				content = content,
				points = points
			};
		}

		/// <summary>
		/// Takes a pooled view from the sage's emitter and places it by how many views the question
		/// view already has, so each call fills the next slot.
		/// </summary>
		AnswerView AddOneAnswerView (QuestionView qv, Answer answer,
									 int answersCount) {
			GameObject goAnswer = MathForKidsSage.GetSage().answersViewsEmitter.GetOne().gameObject;
			Go.SetParentGameObject( goAnswer , "answers");
			TableLayoutManager.SetPosition( goAnswer, qv.answersViews.Count,
											0, answersCount, 1, 170);
			AnswerView answerCmp = goAnswer.GetComponent<AnswerView>();
			answerCmp.SetAnswer(answer);
			qv.answersViews.Add(answerCmp);
			return answerCmp;
		}

		/// <summary>
		/// Shows the sprite of the question's first toy data, so toysData must be non-empty. The
		/// toy is scaled by 3 after it is parented under "questionContent".
		/// </summary>
		public static void ThrowInCuttetToy (QuestionView questionView) {
			MathForKidsSage sage = MathForKidsSage.GetSage();
			EmittedGo goToyCmp = sage.toyViewsEmitter.GetOne();
			goToyCmp.GetComponent<SpriteRenderer>().sprite =
				questionView.question.toysData[0].toy;
			Go.SetParentAtZero( goToyCmp.gameObject, "questionContent" );
			goToyCmp.transform.localScale *= 3;
			Fxy.ThrowIn(goToyCmp.gameObject);
			questionView.toysViews.Add(goToyCmp);
		}
	}
}
