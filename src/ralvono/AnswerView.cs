/*
 * Renders one answer bubble from a background sprite, two texts and two toy sprites found among
 * its children. SetAnswer splits the answer text and picks a layout by the test's visual type,
 * ShowJustBackground turns the view into a piece of a question expression, and SetState ties the
 * background sprite and touch handling to the answer state. Child references are looked up by name
 * again before each of these.
 */
using UnityEngine;
namespace ralvono{
public class AnswerView : MonoBehaviour {
    public Answer answer;
    public static float smallCharacterSize = 5f;
    public static float mediumCharacterSize = 6f;
    public SpriteRenderer background;
    public TextMesh 
    	text1, text2;
    public SpriteRenderer toy1;
    public SpriteRenderer toy2;

	public Touchable touchable;
    public static string questionMark = "questionMark";
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	internal void SetAnswer(Answer answer) {
        this.answer = answer;
		CheckShortcuts();
        int indexOfComma = answer.content.IndexOf(",");
        // "3,5" gives "3" and "5"; "7" gives "7" and an empty second text.
        string part1 =	indexOfComma<0?answer.content:answer.content.Substring(0, indexOfComma);
        string part2 =	indexOfComma<0?string.Empty:answer.content.Substring(indexOfComma+1);
        text1.text = part1;
        text2.text = part2;

        toy1.sprite = answer.toy1;
        toy2.sprite = answer.toy2;
        AlignComponents();
	}

	/// <summary>
	/// Lookups include inactive children; if names repeat, the last match wins.
	/// </summary>
	void CheckShortcuts(){
		touchable = GetComponent<Touchable>();
		SpriteRenderer[] srs = GetComponentsInChildren<SpriteRenderer>(true)
		;
		foreach(SpriteRenderer sr in srs){
			if (sr.name == "background"){
				background = sr;
			} else if (sr.name == "toy1"){
				toy1 = sr;
			} else if (sr.name == "toy2"){
				toy2 = sr;
			}
		}
		TextMesh[] tms = GetComponentsInChildren<TextMesh>(true);
		foreach(TextMesh tm in tms){
			if (tm.name == "text1"){
				text1 = tm;
			} else if (tm.name == "text2"){
				text2 = tm;
			} 
		}
	}

	internal void ShowJustBackground(Question q, string text){
		// Size follows the whole question's length, not this text: 7 characters give 6, 10 or more
		// give 5.
		float fontSize = q.content.Length<10
			?mediumCharacterSize:smallCharacterSize;
		CheckShortcuts();
		Go.SetActive(toy1.gameObject, false);
        Go.SetActive(toy2.gameObject, false);
        Go.SetActive(text2.gameObject, false);
        background.transform.localScale = new Vector3(MathForKidsSage.GetSage().skin.bubbleSize,
											MathForKidsSage.GetSage().skin.bubbleSize, 1);
		// The "?" slot shows only the empty-state background; any other text shows without one.
		if ("?".Equals(text)) {
			Go.SetActive(text1.gameObject, false);
			background.enabled = true;
			background.sprite = Sprite (Answer.State.empty);
		} else {
			Go.SetLocalXY(text1.gameObject, 0,0);
			text1.characterSize = fontSize;
			text1.text = text;
			Go.SetActive (text1.gameObject, true);
			background.enabled = false;
		}
		// Expression pieces never take touches.
		touchable.enabled = false;
	}

	private void AlignComponents(){
		float hCellSize = 55;
		float vCellSize = 50;
		background.enabled = true;
		background.transform.localScale = new Vector3(MathForKidsSage.GetSage().skin.bubbleSize,
		                     MathForKidsSage.GetSage().skin.bubbleSize
		                     , 1);
		// The visual-type checks are independent, so a test matching several gets every block,
		// later ones overriding earlier settings.
		if (answer.question.test.IsVisualType(questionMark) || answer.question.test.IsVisualType("2")){
			Go.SetActive(toy1.gameObject, false);
	        Go.SetActive(toy2.gameObject, false);
			Go.SetActive(text1.gameObject, true);
			text1.characterSize = mediumCharacterSize;
            Go.SetActive(text2.gameObject, false);
            Go.SetLocalXY(text1.gameObject, 0,0);
            text1.characterSize = mediumCharacterSize;
		} 
		if (answer.question.test.IsVisualType("toy-2")){
            Go.SetActive(toy1.gameObject, true);
            Go.SetActive(toy2.gameObject, true);
            text1.characterSize = 4;
            text2.characterSize = 4;
            Go.SetActive(text1.gameObject, true);
            Go.SetActive(text2.gameObject, true);
            // A 2 by 2 table in which toy1 and text1 share their second index, as do toy2 and
            // text2.
            TableLayoutManager.SetPosition(toy1.gameObject, 0, 0, 2, 2, vCellSize);
            TableLayoutManager.SetPosition(text1.gameObject, 1, 0, 2, 2, vCellSize);
            TableLayoutManager.SetPosition(toy2.gameObject, 0, 1, 2, 2, vCellSize);
            TableLayoutManager.SetPosition(text2.gameObject, 1, 1, 2, 2, vCellSize);
		}
		if (answer.question.test.IsVisualType("toy-1")){
			text1.characterSize = mediumCharacterSize;
			Go.SetActive(toy1.gameObject, true);
            Go.SetActive(toy2.gameObject, false);
			Go.SetActive(text1.gameObject, true);
            Go.SetActive(text2.gameObject, false);
			TableLayoutManager.SetPosition(toy1.gameObject, 0, 0, 2, 1, hCellSize);
			TableLayoutManager.SetPosition(text1.gameObject, 1, 0, 2, 1, hCellSize);
		}
		if (answer.question.test.IsVisualType("clock")){			
			Go.SetActive(toy1.gameObject, false);
			Go.SetActive(toy2.gameObject, false);
			Go.SetActive(text1.gameObject, true);
            Go.SetActive(text2.gameObject, false);
            text1.characterSize = 4;
			text1.gameObject.transform.localPosition = new Vector3(0,0,-2);
			// Clock bubbles override the scale set above with a fixed 100 by 100.
			background.gameObject.transform.localScale = new Vector3(100,100,1);
		}
		// Runs last so the sprite and touchability match the stored state.
		SetState(answer.state);
	}

	internal void SetState(Answer.State state){
        CheckShortcuts();
        // Writing into the Answer model keeps the state beyond this view.
        answer.state = state;
        background.sprite = Sprite(state);
        // Only untouched answers accept touches.
        touchable.enabled = (state == Answer.State.untouched);
	}
	
	public Sprite Sprite(Answer.State answerState){
		// Empty and untouched share a sprite, and any state besides those and correct gets
		// answerIncorrect; the current sage must be a MathForKidsSage for the cast.
		if (answerState == Answer.State.empty) {
			return ((MathForKidsSage)App.app.sage).skin.answerUntouched;
		}
		if (answerState == Answer.State.untouched) {
			return ((MathForKidsSage)App.app.sage).skin.answerUntouched;
		}
		if (answerState == Answer.State.correct) {
			return ((MathForKidsSage)App.app.sage).skin.answerCorrect;
		}
		return ((MathForKidsSage)App.app.sage).skin.answerIncorrect;
    }
}
}
