/*
 * Runs a matching round in which question icons are dragged onto black-tinted answer icons that
 * share their sprite. CreateRoundPieces draws linked pairs from the "iconEmitter" emitter,
 * shuffles only the answers and lays both sets out in grids. OnTouchUp judges each drop against
 * the nearest MatchIcon, and unanswered counts the pairs left until IsRoundCompleted reports zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class MatchSage : Sage {
	IList<MatchIcon> questions = new List<MatchIcon>();
	IList<MatchIcon> answers = new List<MatchIcon>();
	bool answerStay = false;
	/// <summary>
	/// Pairs still to match; reset each round and decremented on every correct drop.
	/// </summary>
	int unanswered;
	bool initialized;

	#region implemented abstract members of Sage

	override public void CreateSageGameObjects () {
		base.CreateSageGameObjects ();
		CheckInitialised ();
	}

	override public void OnTouchUp (Swip swip)
	{
		MatchIcon mi = swip.touchable.GetComponent (typeof(MatchIcon)) as MatchIcon;
		if (mi == null)
			return;
		
		MatchIcon nearest = Tool<MatchIcon>.GetNearest(typeof(MatchIcon), mi.gameObject, true);
		if (nearest == null)
			return;
		
		// A drop counts only when the two collider bounds overlap; otherwise the icon is moved
		// back to swip.localTouchedPosition.
		if (!mi.GetComponent<Collider>().bounds.Intersects(nearest.GetComponent<Collider>().bounds)) {
			OnNotIntersect(swip);
			return;
		}
		
		// The right partner scores; a wrong answer icon costs points; landing on another question
		// just sends the icon back.
		if (mi.answerIcon == nearest)
			OnCorrectDrag (swip, mi);
		else if (nearest.isAnswer)
			OnIncorrectDrag (swip, mi);
		else 
			OnNotIntersect (swip);	
	}
	
	void OnNotIntersect (Swip swip)
	{
		Fxy.MoveTo(swip.touchable.gameObject, swip.localTouchedPosition, 0.2f);
	}
	
	/// <summary>
	/// Plays the wrong-answer sound, sends the icon back and takes 5 points.
	/// </summary>
	void OnIncorrectDrag (Swip swip, MatchIcon mi)
	{
		App.app.GetComponent<AudioSource>().PlayOneShot (App.app.ralvono.sounds.incorrectAnswer);
		Fxy.MoveTo(swip.touchable.gameObject, swip.localTouchedPosition, 0.2f);
		App.app.points.SetValueToAdd(-5, false);
	}
	
	void OnCorrectDrag (Swip swip, MatchIcon mi)
	{
		App.app.GetComponent<AudioSource>().PlayOneShot (App.app.ralvono.sounds.correctMatch);
		App.app.points.SetValueToAdd(20, false);
		App.app.timer.SetValueToAdd(5, false);
		// Decremented before CheckRoundState so the round check sees this match.
		unanswered--;
		
		// answerStay is false in every round set up here, so the question snaps onto the answer's
		// position and the answer goes back to its emitter.
		if (! answerStay) {
			balloonsParams.FireworkFromSprite(mi.answerIcon.gameObject, 1f, 5);
			mi.gameObject.transform.position = mi.answerIcon.transform.position;
			mi.answerIcon.emittedGo.BackToEmitter();
		} else {
			balloonsParams.FireworkFromSprite(mi.gameObject, 1f, 5);
		}
		
		(mi.GetComponent(typeof(Touchable))as Touchable).isDragable = false;
		CheckRoundState ();
	}

	/// <summary>
	/// Only the first call creates the lists; both CreateSageGameObjects and CreateRoundPieces call
	/// it.
	/// </summary>
	public void  CheckInitialised(){	
		if (initialized)
			return;	
		
		questions = new List<MatchIcon>();
		answers = new List<MatchIcon>();
		initialized = true;
	}

	override public void CreateRoundPieces (int level) {
		CheckInitialised ();
		
		Emitter emitter = GameObject.Find("iconEmitter").GetComponent<Emitter>();
		emitter.AllBackToPool();
		questions.Clear ();
		answers.Clear ();
		answerStay = false;
		
		int questionsCount = GetQuestionCount (level);
		unanswered = questionsCount;
		for (int i = 0; i < questionsCount; i++) {
			AddOneQuestionAndAnswer(i);
		}
		// Only answers are shuffled, so list positions no longer pair up by index; each pair stays
		// linked through answerIcon.
		Randomizer.ShuffleList<MatchIcon>(ref answers);
		
		int maxInRow = 6;
		int cols = questionsCount <= maxInRow ? questionsCount :  maxInRow;
		// Example: 8 questions give cols 6 and rows (7 / 6) + 1 = 2; index 7 then lands in column
		// 1 of row 1.
		int rows = ((questionsCount - 1) / cols) + 1;
		float cellSize = 130;
		
		for (int index = 0; index < questionsCount; index++) {
			int i = index % cols;
			int j = index / cols;
			
			Go.SetParentAtZero(questions[index].gameObject, "questionsBox");
			Go.SetZ(questions[index].gameObject,-2);
			TableLayoutManager.SetPosition_Deprecated (questions[index].gameObject
									, j, i
                                    , cols, rows, cellSize);
			
			Go.SetParentAtZero(answers[index].gameObject, "answersBox");
			TableLayoutManager.SetPosition_Deprecated (answers[index].gameObject
									, j, i
                                    , cols, rows, cellSize);
			Go.SetZ(answers[index].gameObject,-1);
		}
	}
	
	int GetQuestionCount (int level) {
		// Example: level 0 gives 3 pairs, level 5 gives 5, and level 18 or above is capped at 12.
		level = level / 2 + 3;
		return Mathf.Min (12, level);
	}

	void AddOneQuestionAndAnswer (int index) {
		Emitter emitter = GameObject.Find("iconEmitter").GetComponent<Emitter>();
		GameObject answerGameobject = emitter.GetOneWithRandomSprite().gameObject;
		
		MatchIcon answerMatchIcon = answerGameobject.GetComponent(typeof(MatchIcon)) as MatchIcon;
		// Answers are fixed targets, not draggable and tinted opaque black.
		answerMatchIcon.isAnswer = true;
		(answerMatchIcon.GetComponent(typeof(Touchable))as Touchable)
			.isDragable = false;
		answers.Add(answerMatchIcon);

		SpriteRenderer answerRenderer = answerGameobject.GetComponent<SpriteRenderer>();
		answerRenderer.color = new Color(0, 0, 0, 1);
		
		// A second emitter object becomes the draggable question, showing the answer's random
		// sprite untinted.
		GameObject questionGameobject = emitter.GetOne().gameObject;
		SpriteRenderer questionRenderer = questionGameobject.GetComponent<SpriteRenderer>();
		questionRenderer.sprite = answerRenderer.sprite;
		questionRenderer.color = new Color(1, 1, 1, 1);

		MatchIcon questionMatchIcon = (MatchIcon) questionGameobject.GetComponent(typeof(MatchIcon));
		(questionMatchIcon.GetComponent(typeof(Touchable))as Touchable).isDragable = true; ;
		
		questionMatchIcon.isAnswer = false;
		questions.Add(questionMatchIcon);
		
		questionMatchIcon.answerIcon = answerMatchIcon;
		answerMatchIcon.answerIcon = questionMatchIcon;
	}

	override public int LevelsCount ()
	{
		return 20000;
	}
	override public bool LevelSuccessed ()
	{
		return true;
	}
	override public bool IsRoundCompleted ()
	{	
		return unanswered<=0;
	}
	#endregion

}
