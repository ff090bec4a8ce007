/*
 * Builds test sets either in code or through XmlFiller. Ralvono.GetTestSet sends "doublePuzzle" to
 * DoublePuzzleTool, "polishOrtography" to PolishOrtographyTool, and any other id to XmlFiller.
 * DoublePuzzleTool makes a fixed set of six themed tests of the cut-sprite visual type. Its
 * CreateTest fills a given test with 16 questions, each with four one-point answers. Its view
 * helpers take pooled objects from MathForKidsSage emitters and attach them to a question view.
 */
using System;
using System.Linq;
using UnityEngine;

namespace ralvono
{
	public class DoublePuzzleTool :MonoBehaviour{
		public static string questionMark = "questionMark";
		public static string visualTypeCutSprite = "visualTypeCutSprite";
		
		/// <summary>
		/// testSetId is not read; each call builds a new set holding the same six tests.
		/// </summary>
		public static TestSet DynamicTestSet(string testSetId){
			TestSet testSet = new TestSet();
			testSet.id = "noId";
			testSet.name = "dynamic";
			testSet.ord = "1";
			testSet.parent = null ;
			
			
			testSet.tests.Add(test(testSet, "animals"));
			testSet.tests.Add(test(testSet, "toys"));
			testSet.tests.Add(test(testSet, "food"));
			testSet.tests.Add(test(testSet, "clothes"));
			testSet.tests.Add(test(testSet, "school"));
			testSet.tests.Add(test(testSet, "mix"));
			
			
			return testSet;
		}
		
		/// <summary>
		/// Every test gets the "free" product, the "DoublePuzzle" sage parameter and a link back to
		/// its set; only the name differs.
		/// </summary>
		private static Test test(TestSet testSet, string name){
			Test test = new Test(name);
			test.name = name;
			test.ord = "0";
			test.answerSetId = string.Empty;
			test.visualType = visualTypeCutSprite;
			test.productId = "free";
			test.sageParams = "DoublePuzzle";
			test.testSet = testSet;
			return test;
		}
	
		internal static void CreateTest(Test destinationTest)
		{
			// Questions are appended, so calling this twice on one test leaves 32.
			for(int i=0; i<16; i++){
				destinationTest.questions.Add(question(destinationTest, i));
			}
		}
	
		/// <summary>
		/// All questions share the id "a" and the same content, differing only in ord, from "0" to
		/// "15".
		/// </summary>
		private static Question question(Test test, int ord){
			Question q = new Question();
			q.id = "a";
			q.test = test;
			q.ord = ord.ToString();
			q.shuffleAnswers = false;
			q.content = "abcd";
			q.answerSetId = test.answerSetId;
			
			for(int i=0; i<4; i++){
				q.answers.Add(Answer(q, "answer", "1"));
			}
			return q;
		}
		
		private
		static Answer Answer(Question question, string content, string points){
			Answer answer = new Answer();
			answer.id = "id-x";
			answer.question = question;
			answer.ord = "1";
			answer.content= content;
			answer.points = points;
			return answer;
		}

		/// <summary>
		/// Puts the answer in a one-row layout; its column is the number of views the question
		/// already has, out of answersCount.
		/// </summary>
		private AnswerView AddOneAnswerView(QuestionView qv, Answer answer, int answersCount){
			GameObject answerv = MathForKidsSage.GetSage().answersViewsEmitter.GetOne().gameObject;
			Go.SetParentGameObject(answerv, "answers");
			TableLayoutManager.SetPosition(answerv, qv.answersViews.Count, 0, answersCount, 1, 170f);
		
			AnswerView av = answerv.GetComponent<AnswerView>();
			av.SetAnswer(answer);
			qv.answersViews.Add(av);
			return av;
		}		
		
		/// <summary>
		/// Uses the first toy's sprite, scales the pooled object up three times and adds it to the
		/// question's toy views; toysData must have at least one entry.
		/// </summary>
		public static void ThrowInCuttetToy(QuestionView questionView){
    		MathForKidsSage sag = MathForKidsSage.GetSage();
			
		
			EmittedGo one = sag.toyViewsEmitter.GetOne();
			one.GetComponent<SpriteRenderer>().sprite = questionView.question.toysData[0].toy ;
			Go.SetParentGameObjectAtZero(one.gameObject, "questionContent");
			one.transform.localScale *= 3f;
			Fxy.ThrowIn(one.gameObject);
			questionView.toysViews.Add(one);
    	}
		
	}
		
	public class Ralvono
	{
	
		internal static TestSet GetTestSet(string testSetId)
		{
			if ("doublePuzzle".Equals(testSetId)){
				return DoublePuzzleTool.DynamicTestSet(testSetId);
			}
			if ("polishOrtography".Equals(testSetId)){
				return PolishOrtographyTool.DynamicTestSet(testSetId);
			}
			
			
			return XmlFiller.CreateTestSet(testSetId);
		}
	
	}
}
