using UnityEngine;

/// <summary>
/// A digit or sign shown in an AnswerBox. Palette pieces are copied on touch; the copy follows
/// the finger, marks the waiting box under it as hot and is placed or thrown out on release.
/// </summary>
public class Answer : MonoBehaviour {
	public static string ansersAreaGoName = "answersArea";
	/// <summary>
	/// A dragged answer makes the nearest waiting box closer than this hot.
	/// </summary>
	public static float hotDistance = 24;

	public string value;
	public AnswerBox hotBox;

	/// <summary>
	/// text is the plain kind every box has unless set otherwise.
	/// </summary>
	public enum Type {
		text, signal, icon
	}

	/// <summary>
	/// Builds a plain answer from the ralvono prefab; it lives for one round.
	/// </summary>
	public static Answer InstantiateAnswer(string value) {
		GameObject go = Instantiate(App.app.ralvono.prefabs.answer);
		SageGo.MarkAsSageGo(go, SageGo.LiveLevel.Round);
		Answer answer = go.GetComponent<Answer>();
		answer.value = value;
		go.GetComponent<TextMesh>().text = value;
		return answer;
	}

	/// <summary>
	/// Fills the box with its own correct value; fast skips the throw-in effect.
	/// </summary>
	public static void ThrowInPredefinedCorrectAnswer(AnswerBox answerBox, bool fast) {
		Answer answer = answerBox.PredefineCorrectAnswer();
		if (!fast) {
			Fxy.ThrowIn(answer.gameObject);
		}
	}

	/// <summary>
	/// The copy made from a palette piece: it is not copied again, is enlarged while dragged
	/// (AnswerBox.SetAnswer shrinks it back) and goes away with the round.
	/// </summary>
	public void SetAsJustDuplicated() {
		Touchable touchable = GetComponent<Touchable>();
		touchable.duplicateOnTouchDown = false;
		touchable.answer = this;
		transform.localScale = transform.localScale * App.app.ralvono.draggingScale;
		SageGo.MarkAsSageGo(gameObject, SageGo.LiveLevel.Round);
	}

	public void CheckCurrentHot() {
		AnswerBox nearest = null;
		float minDistance = hotDistance;
		foreach (AnswerBox ab in FindObjectsOfType<AnswerBox>()) {
			ab.hotAnswers.Remove(this);
			if (!ab.isWaitingForAnswer()) {
				continue;
			}
			Vector3 d = ab.transform.position - transform.position;
			float mag = new Vector2(d.x, d.y).magnitude;
			if (mag < minDistance) {
				minDistance = mag;
				nearest = ab;
			}
		}
		hotBox = nearest;
		if (hotBox != null) {
			hotBox.hotAnswers.Add(this);
		}
	}

	/// <summary>
	/// Dropped on a box waiting for this value, the answer stays there; on a box waiting for
	/// another value it costs the box's penalty and counts as incorrect; either miss throws it out.
	/// </summary>
	public void OnEndDrag(Swip swip) {
		swip.touchable.isDragable = false;
		CheckCurrentHot();
		AnswerBox box = hotBox;
		hotBox = null;
		if (box == null) {
			Fxy.JustThrowOut(gameObject);
			return;
		}
		box.hotAnswers.Remove(this);
		if (value == box.correctValue) {
			box.SetAnswer(this, AnswerBox.State.userAnswered);
			return;
		}
		App.PlayOneShot(App.app.ralvono.sounds.incorrectAnswer);
		App.app.points.SetValueToAdd(box.penaltyPoints, false);
		App.app.ralvono.incorrectAnswers++;
		Go.SetColor(gameObject, App.app.ralvono.colors.answerIncorrectlyAnswered);
		Fxy.JustThrowOut(gameObject);
	}
}
