/*
 * Shows one question of the current test: a random question is copied for display, its answers are
 * laid out as one row of bubbles, and its content is shown as toys, as an expression split around
 * a "?" slot, or as a clock, by visual type. Views come from the sage's emitters, and Hide passes
 * every EmittedGo under "playRightColumn" to Fxy.ThrowOut. SetState recolours this object's sprite
 * to cover, reveal or darken the question.
 */
using System;
using System.Collections.Generic;
using ralvono;
using UnityEngine;
namespace ralvono{
public class QuestionView : MonoBehaviour {
	public enum State
	{
		unanswerred,correct,incorrect
	}
	
	public Question question;
	public List<AnswerView> answersViews;
	public List<EmittedGo> toysViews;
	public AnswerView questionMarkAnswerView;
	public Answer userAnswer;
	public QuestionView.State state;

	/// <summary>
	/// Answers enter with -delta, so from an offset of (0, -500, 0).
	/// </summary>
	static Vector3 delta = new Vector3(0, 500f,0);
    static Color uncoverQuestion = new Color(1f, 1f, 1f, 0f);
    static Color coverQuestion = new Color(1f, 1f, 1f, 1f);
    static Color incorrectQuestion = new Color(0f, 0f, 0f, 0.75f);
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	internal void SetQuestionAndAddAnswers(MathForKidsSage sage, StatementSet statementSet) {
		question = sage.currentTest.questions.Random().CopyForView(sage, statementSet, 3);
	}

	internal void Hide(){
		GameObject playRightColumn = GameObject.Find("playRightColumn");
		// Inactive children are included; null entries are skipped.
		EmittedGo[] answersViewEmitted = playRightColumn.GetComponentsInChildren<EmittedGo>(true);
		foreach(EmittedGo emittedGo in answersViewEmitted){
			if (emittedGo == null) {
				continue;
			}
			Fxy.ThrowOut(emittedGo);
		}
	}

	internal void Show(MathForKidsSage sage) {
		ShowAnswers();
		ShowQuestionContent();
	}
	
	void ShowAnswers(){
		if (answersViews == null) {
			answersViews = new List<AnswerView>();
		}
		// Cleared each time so column indices restart at 0.
		answersViews.Clear();
		foreach (Answer answer in question.answers) {
			AnswerView answerView = AddOneAnswerView(answer, question.answers.Count);
			Go.SetActive(answerView.gameObject, true);
			Fxy.ThrowIn(answerView.gameObject, -delta);
		}		
	}

	void ShowQuestionContent(){
		if (question.test.IsVisualType("toy-1") || question.test.IsVisualType("toy-2")) {
			ThrowInQuestionToys();
		} 
		if (question.test.IsVisualType("2") || question.test.IsVisualType(AnswerView.questionMark)) {
			ThrowInQuestionExpression2();
		}
		if (question.test.IsVisualType("clock")) {
			SetClock();
		}
	}
	
	AnswerView AddOneAnswerView(Answer answer, int answersCount){		
		GameObject answerViewGameObject = MathForKidsSage.GetSage().answersViewsEmitter.GetOne().gameObject;
		Go.SetParentGameObject(answerViewGameObject, "answers");
		MathForKidsSage sage = (MathForKidsSage) App.app.sage;
		// When the sage reports IsClock(), cells are 140 units, otherwise 150.
		float cellSize = sage.IsClock()?140:150;
		// answersViews.Count is read before the Add below, so it is the column: the third answer
		// goes to column 2 of a one-row table with answersCount columns.
		TableLayoutManager.SetPosition(answerViewGameObject, answersViews.Count, 0, answersCount, 1, cellSize);
		AnswerView answerView = answerViewGameObject.GetComponent<AnswerView>();
		answerView.SetAnswer(answer);
		answersViews.Add(answerView);
		return answerView;
	}
	
	void SetClock(){
		Counter counter = GameObject.Find("clockTime").GetComponent<Counter>();
		counter.SetValue(0);
		float clock2realSecondFactor = 1f;
		// Content must be an integer string or int.Parse throws; the counter starts at 0 and is
		// told to add that value.
		counter.SetValueToAdd(int.Parse(question.content), true, clock2realSecondFactor);
	}

	void ThrowInQuestionExpression2(){
		// Content must contain "?", since -1 would make Substring(0, -1) throw. Example: "3+?=7"
		// gives "3+" and "=7"; a leading or trailing "?" leaves that side empty.
		int indexOfQuestionMark = question.content.IndexOf("?");
		string leftPartString = indexOfQuestionMark==0?
			string.Empty:question.content.Substring(0, indexOfQuestionMark);
		string rightPartString = indexOfQuestionMark==question.content.Length-1?
			string.Empty:question.content.Substring(indexOfQuestionMark+1);
		AnswerView leftAnswerView = AddQuestionBubble (leftPartString);
		questionMarkAnswerView = AddQuestionBubble ("?");
		// A stored user answer replaces the plain "?" bubble with that answer's layout and state.
		if (userAnswer != null) {
			questionMarkAnswerView.SetAnswer(userAnswer);
		}
		AnswerView rightAnswerView = AddQuestionBubble (rightPartString);
		// Both texts are measured with the left bubble's TextMesh, and the middle slot is the
		// bubble size plus 5.
		TextSizer sizer = new TextSizer(leftAnswerView.text1);
		float leftPartTextWidth = sizer.GetTextWidth(leftPartString);
		float questionBubblesWidth = MathForKidsSage.GetSage().skin.bubbleSize+5;
		float rightPartTextWidth = sizer.GetTextWidth(rightPartString);
		float sum = leftPartTextWidth + questionBubblesWidth + rightPartTextWidth;
		// Example: widths 40, 55 and 30 give sum 125 and centres -42.5, 5 and 47.5, so the parts
		// abut and the row is centred on 0.
		float leftX = GetX (sum, leftPartTextWidth);
		float middleX = GetX (sum, questionBubblesWidth) + leftPartTextWidth;
		float rightX = GetX (sum, rightPartTextWidth) + leftPartTextWidth + questionBubblesWidth;
		Go.SetLocalXY(leftAnswerView.gameObject, leftX, 0);
		Go.SetLocalXY(questionMarkAnswerView.gameObject, middleX, 0);
		Go.SetLocalXY(rightAnswerView.gameObject, rightX, 0);
		Fxy.ThrowIn(leftAnswerView.gameObject);
		Fxy.ThrowIn(questionMarkAnswerView.gameObject);
		Fxy.ThrowIn(rightAnswerView.gameObject);
	}

	/// <summary>
	/// Returns the centre x that a part of that width would have if the whole width sum were centred on 0,
	/// measured from its left edge.
	/// </summary>
	float GetX(float sum, float width){
		return (width - sum)/2;
	}

	AnswerView AddQuestionBubble(string text){
		EmittedGo emittedGo = MathForKidsSage.GetSage().answersViewsEmitter.GetOne();
		Go.SetParentAtZero(emittedGo.gameObject, "questionContent");
		AnswerView answerView = emittedGo.GetComponent<AnswerView>();
		answerView.ShowJustBackground(question, text);
		return answerView;
	}
	
	void ThrowInQuestionToys(){
		MathForKidsSage sage = MathForKidsSage.GetSage();
		// Each toy is parented at zero, then moved to its stored local position, and appended to
		// toysViews.
		foreach(ToyData td in question.toysData){
			EmittedGo emittedGo = sage.toyViewsEmitter.GetOne();
			SpriteRenderer sr = emittedGo.GetComponent<SpriteRenderer>();
			sr.sprite = td.toy;
			Go.SetParentAtZero(emittedGo.gameObject, "questionContent");
			emittedGo.transform.localPosition = td.localPosition;
			Fxy.ThrowIn(emittedGo.gameObject);
			toysViews.Add(emittedGo);
		}
	}
	
	public void SetState(QuestionView.State state){
		this.state = state;
		switch (state){
		// Unanswered is opaque white, correct fully transparent, incorrect 75% opaque black.
		case QuestionView.State.unanswerred:
			GetComponent<SpriteRenderer>().color
				=coverQuestion;
			break;
        case QuestionView.State.correct: 
            GetComponent<SpriteRenderer>().color
					= uncoverQuestion;
			break;
        case QuestionView.State.incorrect:
            GetComponent<SpriteRenderer>().color
					= incorrectQuestion;
			break;
		}
	}
	
}
}
