/*
 * Builds the test model from XML resources fetched through XmlWmTool by path. A test set is read
 * as a whole tree with its tests, a statement set comes from "statementsets/" plus its id, and
 * questions with their answers come from "tests/" plus a test id. Test sets are read eagerly, but
 * a test's questions are loaded only when ReadTestFromXmlNode runs. That method marks the test as
 * read, so later calls return at once. Missing node lists are skipped, which leaves the matching
 * lists empty.
 */
using UnityEngine;
using System;


public class XmlFiller {

	public XmlFiller () {}

	public static TestSet CreateTestSet(string rootTestSetId) {
		XMLNode root = XmlWmTool.GetXmlNode(rootTestSetId);
		XMLNode testSetNode = root.GetNode("ralvono.TestSet>0");
		return ReadTestSet(null, testSetNode);
	}


	/// <summary>
	/// Recursive: each child set is read with this set as its parent, so the tree is as deep as the
	/// XML nesting.
	/// </summary>
	private static TestSet ReadTestSet (TestSet parent, XMLNode testSetNode) {
		TestSet testSet = new TestSet();
		testSet.id = testSetNode.GetValue("@id");
		testSet.name = testSetNode.GetValue("@name");
		testSet.ord = testSetNode.GetValue("@ord");
		testSet.parent = parent;

		XMLNodeList subsetNodes =
			testSetNode.GetNodeList("subsets>0>ralvono.TestSet");
		if (subsetNodes != null) {
			foreach (XMLNode subsetNode in subsetNodes) {
				testSet.subsets.Add(ReadTestSet(testSet, subsetNode));
			}
		}
		XMLNodeList tests = testSetNode.GetNodeList("tests>0>ralvono.Test");
		if (tests != null) {
			foreach (XMLNode testNode in tests) {
				testSet.tests.Add(test(testSet, testNode));
			}
		}
		return testSet;
	}

	/// <summary>
	/// The id goes through the constructor because the Test constructor reads the saved best and
	/// last results keyed by that id.
	/// </summary>
	private static ralvono.Test test (TestSet testSet, XMLNode testNode) {
		return new ralvono.Test (testNode.GetValue("@id")) { 
			name = testNode.GetValue("@name"),
			ord = testNode.GetValue("@ord"),
			answerSetId = testNode.GetValue("@answerSetId"),
			testSetId = testNode.GetValue("@testSetId"),
			visualType = testNode.GetValue("@visualType"),
			productId = testNode.GetValue("@productId"),
			sageParams = testNode.GetValue("@sageParams"),
			testSet = testSet
		};
	}
	
	public static StatementSet statementSet (string statementSetId) {
		// Returns null for a null or empty id; Question.CopyForView then adds no padding answers.
		if (String.Empty.Equals(statementSetId) || statementSetId == null)
			return null;
		StatementSet statementSet = new StatementSet();
		XMLNode root = XmlWmTool.GetXmlNode("statementsets/" + statementSetId);
		XMLNode statementSetNode = root.GetNode("ralvono.StatementSet>0");
		statementSet.id = statementSetNode.GetValue("@id");
		statementSet.name = statementSetNode.GetValue("@name");
		
		
		XMLNodeList statements = statementSetNode.GetNodeList("items>0>ralvono.Statement");
		if (statements != null) {
			foreach (XMLNode statementNode in statements) {
				statementSet.statements.Add(
					statementNode.GetValue("@content")
				);
			}
		}
		// Shuffled once when loaded, so the statement order changes with each load.
		statementSet.statements.Shuffle();
		return statementSet;
	}

	public static void ReadTestFromXmlNode (ralvono.Test test) {
		// AddQuestions appends to the list, so without this flag a second call would add every
		// question again.
		if (test.readed) return;
		XMLNode testNode = GetTestXmlNode(test.id);
		// Overwrites the answerSetId that CreateTestSet read from the test-set XML with the one in
		// the test's own file.
		test.answerSetId =  testNode.GetValue("ralvono.Test>0>@answerSetId");
		AddQuestions(test, testNode, test.id);
		XMLNodeList jointTestsNodes = testNode.GetNodeList(
				"ralvono.Test>0>mix>0>ralvono.TestJoint");
		if (jointTestsNodes != null) {
			// Each joint loads another test's file by its test2Id and appends that test's
			// questions. The appended questions get this test as their owner.
			foreach (XMLNode joinTestNode in jointTestsNodes) {
				Debug.Log("dodany joint");
				AddQuestions(test, null, joinTestNode.GetValue("@test2Id"));
			}
		}
		// Shuffled after all sources are added, so joined questions mix with the test's own
		// questions.
		test.questions.Shuffle();
		test.readed = true;
	}

	private static XMLNode GetTestXmlNode (string testId) {
		return XmlWmTool.GetXmlNode("tests/" + testId);
	}

	public static void AddQuestions (ralvono.Test destinationTest,
									XMLNode testNode, string fromTestId) {
		// A caller that already has the node passes it in to avoid loading the file again; null
		// means the file is loaded by fromTestId.
		if (testNode == null) testNode = GetTestXmlNode(fromTestId);
		XMLNodeList questionNodes =
			testNode.GetNodeList("ralvono.Test>0>questions>0>ralvono.Question");
		if (questionNodes != null) {
			foreach (XMLNode questionNode in questionNodes) {
				destinationTest.questions.Add(question(destinationTest,
													   questionNode));
			}
		}
	}


	private static ralvono.Question question (ralvono.Test test, XMLNode questionNode) {
		ralvono.Question question = new ralvono.Question();
		question.id = questionNode.GetValue("@id");
		question.test = test;
		question.ord = questionNode.GetValue("@ord");
		question.content = questionNode.GetValue("@content");
		question.answerSetId = questionNode.GetValue("@answerSetId");

		XMLNodeList answers =
			questionNode.GetNodeList("answers>0>ralvono.Answer");
		if (answers != null) {
			foreach (XMLNode node in answers) {
				// Answers keep their XML order; points stay a string, as read from the attribute.
				question.answers.Add(Answer (question, node) );
			}
		}
		return question;
	}

	private static ralvono.Answer Answer (ralvono.Question question, 
									 XMLNode answerNode) {
		return new ralvono.Answer() {
			id = answerNode.GetValue("@id"),
			question = question,
			ord = answerNode.GetValue("@ord"),
			content = answerNode.GetValue("@content"),
			points = answerNode.GetValue("@points")
		};
	}
}
