/*
 * Holds one test: identity and display fields, its questions, and best and last results stored in
 * Preferences under keys built from the id. The constructor reads both saved results, and
 * SaveHiScores writes them back. The test also decides whether it needs the full version, using
 * productId. It supplies the statement set used for padding answers, preferring the in-memory
 * dynamic set over loading one from XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

namespace ralvono
{
	public class Test {
		public TestSet testSet;
		public string id;
		public string ord;
		public string name;
		public string answerSetId;
		public string testSetId;
		public string visualType;
		public string productId;
		public string sageParams;
		/// <summary>
		/// XmlFiller.ReadTestFromXmlNode sets this once the questions are loaded, so they are
		/// loaded only once.
		/// </summary>
		public bool readed;
		public RandomList<Question> questions;

		public List<string> jointTestsIds;

		public float lastResult;
		public float bestResult;
		public static string questionMark =
			"questionMark";
		public static string visualTypeCutSprite =
			"visualTypeCutSprite";
		public string answerValues;
		public StatementSet dynamicStatementSet;
		public int level;

		public Test (string id) {
			questions = new RandomList<Question>();
			jointTestsIds = new List<string>();
			readed = false;
			this.id = id;
			bestResult = Preferences.GetFloat(bestKey(), 0);
			// Builds the same key as lastKey(), written out inline.
			lastResult = Preferences.GetFloat("ralvono.test."
											 + id + "lastResult", 0);
		}

		public override string ToString () {
			return "[ralvono.Test]id: " + id 
				+ " name: " + name 
				+ " testSetId: " + testSetId 
				+ " answerSetId: " + answerSetId 
				+ " visualType: " + visualType
				+ " questions: " + questions.Count();
		}

		/// <summary>
		/// Keys have no separator, so id "u-ó0" gives "ralvono.test.u-ó0bestResult".
		/// </summary>
		public string bestKey () { return "ralvono.test." + this.id + "bestResult"; }
		public string lastKey () { return "ralvono.test." + this.id + "lastResult"; }

		/// <summary>
		/// The best result only rises, while the last result is always overwritten. Example: with
		/// best 0.8, a result of 0.6 leaves best at 0.8 and sets last to 0.6.
		/// </summary>
		public void SaveHiScores (float result) {
			if (bestResult < result) {
				bestResult = result;
				Preferences.SetFloat(bestKey(), bestResult);
			}
			lastResult = result;
			Preferences.SetFloat(lastKey(), lastResult);
		}

		/// <summary>
		/// With the full version the test is never locked, and "free" or the literal string "null"
		/// also unlock it. Any other value, including a null productId and "#soon", locks it.
		/// </summary>
		internal bool FullVersionOnly () {
			if (InAppManager.IsFullVersion()) return false;
			if ("free".Equals(productId)) return false;
			return ! "null".Equals(productId);
		}

		internal bool Soon () {
			return "#soon".Equals(productId);
		}

		internal bool IsVisualType(string type) {
			// A null visualType gives false; type itself must not be null.
			return type.Equals(visualType);
		}

		internal StatementSet GetStatementSet () {
			// Returns null when neither a dynamic set nor an answerSetId is present, because
			// statementSet returns null for an empty or null id.
			if (dynamicStatementSet != null) return dynamicStatementSet;
			return XmlFiller.statementSet(answerSetId);
		}
	}
}
