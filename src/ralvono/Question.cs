/*
 * Holds a question's text and answers. CopyForView makes a copy for display: each answer is copied
 * with two randomly picked toy sprites, toy layout data is added for toy visual types, padding
 * answers are drawn from a statement set, and the answers are shuffled unless that is turned off.
 * The first constructor call builds a static shuffled pool of the 20 toy grid cells (5 × 4), and
 * every question draws toy positions from that pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ralvono
{
	public class Question {
		public string id;
		public string ord;
		public string content;
		public Test test;
		public string answerSetId;
		public IList<Answer> answers;
		public IList<ToyData> toysData;
		
		/// <summary>
		/// CopyForView sets this to the last answer copied from the list, not to one chosen by
		/// points.
		/// </summary>
		public Answer correctAnswer; 

		/// <summary>
		/// PolishOrtographyTool sets this to false so its fixed answer order is kept.
		/// </summary>
		public bool shuffleAnswers = true;
		public static int toysCols = 5;
		public static int toysRows = 4;
		/// <summary>
		/// Holds the cell indices 0..19, that is toysCols × toysRows.
		/// </summary>
		private static RandomList<int> from0To20;

		public Question () {
			answers = new List<Answer>();
			if (from0To20 == null) {
				from0To20 = new RandomList<int>();
				for (int i = 0; i < toysCols * toysRows; i++) {
					from0To20.Add(i);
				}
				from0To20.Shuffle();
			}
		}
		
		public Question CopyForView (MathForKidsSage sage,
									 StatementSet statementSet,
									 int howManyAnswers) {
			Question q = new Question();
			q.id = id;
			q.ord = ord;
			q.content = content;
			q.test = test;
			q.answerSetId = answerSetId;
			Sprite toy0 =
				sage.toyViewsEmitter.sprites.Random();
			Sprite toy1 = sage.toyViewsEmitter.sprites.Random();
			foreach (Answer answer in answers) {
				Answer answerCopy = answer.CopyForView(toy0, toy1);
				q.answers.Add(answerCopy);
				q.correctAnswer = answerCopy;
			}
			if (test.IsVisualType("toy-1") || test.IsVisualType("toy-2")) {
				AddToysData(q);
			}
			if (statementSet != null) {
				// Example: with 3 statements, a request for 4 answers exceeds 2 and is capped at
				// 3; a request for 2 stays 2.
				if (howManyAnswers > statementSet.statements.Count() - 1) {
					howManyAnswers = statementSet.statements.Count();
				}
				statementSet.statements.Reincarnate(false);
			}
			// Padding answers copy the first answer, score 0, and take a statement other than the
			// correct answer's content. Without a statement set there is nothing to pad with.
			while (statementSet != null && q.answers.Count < howManyAnswers) {
				Debug.Log("wyraz: " + q.content);
				Answer newAnswer = answers[0].CopyForView(toy0, toy1);
				newAnswer.points = "0";
				newAnswer.content = statementSet.statements.RandomBut(
						q.correctAnswer.content);
				q.answers.Add(newAnswer);
			}
			if (shuffleAnswers) {
				Randomizer.ShuffleList(ref q.answers);
			}
			return q;
			
		}

		private static void AddToysData (Question q) {
			// Places counts.x copies of toy1 and counts.y copies of toy2, each on a cell from the
			// shared pool mapped onto a 400 × 300 grid.
			Vector2 counts = q.correctAnswer.toysCount();
			q.toysData = new List<ToyData>();
			from0To20.Reincarnate(false);
			for (int i = 0; i < counts.x; i++) {
				Vector3 v = TableLayoutManager.GetPosition (from0To20.Random(), 
									   toysCols, toysRows,
									   400, 300, 0, 0);
				q.toysData.Add(new ToyData(v, q.correctAnswer.toy1));
			}
			for (int i = 0; i < counts.y; i++) {
				Vector3 v = TableLayoutManager.GetPosition (from0To20.Random(), 
									   toysCols, toysRows,
									   400, 300, 0, 0);
				q.toysData.Add(new ToyData(v, q.correctAnswer.toy2));
			}
		}
	}
}
