/*
 * Builds and tracks the on-screen slots of a round where answer pieces get dropped. The static
 * factories split an integer into one slot per digit and create each slot from a prefab. Each slot
 * is placed in its box's grid by `ord` and nudged sideways by `subOrd`, and can be filled at once
 * with its correct value. When an answer lands, `SetAnswer` records the state, positions and
 * colours the piece, and on a user answer awards points and time and asks the round to re-check
 * itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnswerBox : MonoBehaviour {
	public Answer answer;
	public int ord;
	public int subOrd;
	public float bonusPoints;
	public float penaltyPoints;
	public float bonusTime;
	public float penaltyTime;
	public string correctValue;
	public string answeredValue;
	public Answer.Type answerType;
	private bool isEnabled;
	public State state;

	/* Hot */
	public IList<Answer> hotAnswers = new List<Answer> ();
	/// <summary>
	/// Horizontal offsets used by `Validate`: a `subOrd` of ±1 shifts the slot by 24, and ±2 shifts
	/// it by 34.
	/// </summary>
	public static int delta1 = 24;
	public static int delta2 = 34;

	public static void CreateIntegersAnswerBoxes(Box box, int ord, int value, bool preanswered)
	{
		CreateIntegersAnswerBoxes (box, ord, value, 1, preanswered);
	}

	/// <summary>
	/// Splits a number into digit slots centred on the same grid cell. For example, 305 gives "3",
	/// "0" and "5" at subOrds -2, 0 and 2, and 7 with `minDigits` 2 gives "0" and "7" at -1 and 1.
	/// A value of 1000 or more puts every digit except the last two into the first slot, so 1234
	/// gives "12", "3", "4". Negative values fall through to a single slot.
	/// </summary>
	public static void CreateIntegersAnswerBoxes(Box box, int ord, int value, int minDigits, bool preanswered)
	{
		if (value >= 100) {
			CreateStringPiece (box, ord, -2, (value / 100).ToString(), preanswered);
			CreateStringPiece (box, ord, 0, ((value % 100) / 10).ToString(), preanswered);
			CreateStringPiece (box, ord, 2, (value % 10).ToString (), preanswered);
			return;
		}
		if (value >= 10 || minDigits == 2) {
			CreateStringPiece (box, ord, -1, (value / 10).ToString (), preanswered);
			CreateStringPiece (box, ord, 1, (value % 10).ToString (), preanswered);
			return;
		}
		if (value < 10) {
			CreateStringPiece (box, ord, 0, value.ToString (), preanswered);
			return;
		}
	}

	/// <summary>
	/// Creates a slot from the prefab, tags it for round-level lifetime and parents it under the
	/// box by name. It copies the current bonus and penalty points from the game state, positions
	/// the slot, and then plays the throw-in effect.
	/// </summary>
	public static AnswerBox CreateStringPiece (Box box, int ord, int subOrd, string correctValue, bool preanswered)
	{
		AnswerBox answerBox = Object.Instantiate (App.app.sage.sagePrefabs.answerBox).GetComponent (typeof(AnswerBox)) as AnswerBox;
		SageGo.MarkAsSageGo (answerBox.gameObject, SageGo.LiveLevel.Round);
		Go.SetParentGameObject (answerBox.gameObject, box.name);
		answerBox.ord = ord;
		answerBox.subOrd = subOrd;
		answerBox.bonusPoints = App.app.sage.GetBonusPoints ();
		answerBox.penaltyPoints = App.app.sage.GetPenaltyPoints ();
		answerBox.correctValue = correctValue;
		// This call must come after `ord` and `subOrd` are assigned, because `Validate` positions
		// the slot from them.
		answerBox.Validate (box);
		if (preanswered) {
			Answer.ThrowInPredefinedCorrectAnswer (answerBox, false);
		}
		Fxy.ThrowIn (answerBox.gameObject);
		return answerBox;
	}

	public void SetQuestion(string value) {
		correctValue = value;
		state = State.waitForAnswer;
	}

	public void SetQuestion(int value) {
		SetQuestion (value.ToString ());
	}

	public Answer PredefineCorrectAnswer() {
		Answer answer = Answer.InstantiateAnswer (correctValue);
		SetAnswer (answer, State.preanswered);
		CheckAnswerPosition (this, answer);
		return answer;
	}

	/// <summary>
	/// Only a signal-type slot holding the value "1" is shifted, by 22.7 to the right.
	/// </summary>
	public static void CheckAnswerPosition(AnswerBox ab, Answer answer) {
		// Signals move plus sign answers to the right
		if (ab.answerType == Answer.Type.signal && answer.value == "1") {
			float delta = 22.7f;
			answer.transform.localPosition = answer.transform.localPosition + new Vector3 (delta, 0, 0);
		}
	}

	/// <summary>
	/// `state` is set before `ValidateTexture` runs, because that method hides icon and ":" slots
	/// only when they are no longer waiting for an answer.
	/// </summary>
	public void SetAnswer(Answer answer, State state) {
		this.state = state;
		this.answer = answer;
		SetAnswerPosition ();
		ValidateTexture ();
		if (state == State.userAnswered) {
			answer.transform.localScale = answer.transform.localScale / App.app.ralvono.draggingScale;
			CheckAnswerPosition (this, answer);
			Go.SetColor (answer.gameObject, App.app.ralvono.colors.answerCorrectlyAnswered);
			OnCorrectAnswer (this, answer);
		}
		if (state == State.preanswered) {
			Go.SetColor (answer.gameObject, App.app.sage.sageColors.answerPredefined);
		}
	}

	public void OnCorrectAnswer(AnswerBox ab, Answer answer) {
		App.app.GetComponent<AudioSource>().PlayOneShot (App.app.ralvono.sounds.correctMatch);
		// The bonus is scaled by the timer's `percentyl()`. The timer then gains 10, and the round
		// state is re-checked last, after both values are queued.
		App.app.points.SetValueToAdd (ab.bonusPoints * App.app.timer.percentyl(), false);
		App.app.timer.SetValueToAdd (10, false);
		App.app.sage.CheckRoundState ();
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public bool isWaitingForAnswer() {
		return state == State.waitForAnswer;
	}

	/// <summary>
	/// An answer of "*" sits 14 units below the slot's centre, and any other answer sits exactly on
	/// it. With no answer, nothing moves.
	/// </summary>
	public void SetAnswerPosition() {
		if (answer != null) {
			if (answer.value == "*") {
				answer.transform.position = transform.position+new Vector3(0, -14, 0);
			} else {
				answer.transform.position = transform.position;
			}
		}
	}

	/// <summary>
	/// Places the slot in its box's grid cell by `ord`, using the box's area as the cell size. It
	/// then applies the `subOrd` offset, names the object after `ord`, and re-applies hiding.
	/// </summary>
	public void Validate(Box box) {
		TableLayoutManager.SetPosition (gameObject, ord, box.grid, box.area.x, box.area.y);
		if (subOrd == -1) {
			Go.SetLocalXY (gameObject, gameObject.transform.localPosition.x - delta1, gameObject.transform.localPosition.y);
		} else if (subOrd == 1) {
			Go.SetLocalXY (gameObject, gameObject.transform.localPosition.x + delta1, gameObject.transform.localPosition.y);
		} else if (subOrd == -2) {
			Go.SetLocalXY (gameObject, gameObject.transform.localPosition.x - delta2, gameObject.transform.localPosition.y);
		} else if (subOrd == 2) {
			Go.SetLocalXY (gameObject, gameObject.transform.localPosition.x + delta2, gameObject.transform.localPosition.y);
		}
		gameObject.name = "answerBox" + ord;
		ValidateTexture ();
	}

	/// <summary>
	/// Hiding is done by zeroing the scale, and nothing in this class restores it.
	/// </summary>
	public void ValidateTexture() {
		// Se for icone, valor especial ':' ou operacao ja respondida, oculta
		if (hideIfAnswered() && state != State.waitForAnswer) {
			transform.localScale = Vector3.zero;
		}
	}

	public bool hideIfAnswered() {
		return answerType == Answer.Type.icon || correctValue == ":";
	}

	public enum State {
		waitForAnswer, preanswered, userAnswered, throwingOut
	};

	/// <summary>
	/// A slot with any hot answers uses the hot empty texture.
	/// </summary>
	public string getTextureName() {
		/* Hot */
		if (hotAnswers.Count > 0) {
			return "answerBoxEmptyHot.png";
		}
		return "answerBoxEmpty.png";
	}
}
