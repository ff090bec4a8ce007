/*
 * Shows a test's name, last and best scores and an availability label in child TextMeshes.
 */
using ralvono;
using UnityEngine;

public class TestView : MonoBehaviour {
	public Test test;

	public TextMesh testName, scoreBest, scoreLast;
	
	/// <summary>
	/// Texts are refreshed straight away through Validate.
	/// </summary>
	public void SetTest(ralvono.Test test){
		this.test = test;
		Validate ();
	}
	public void Validate(){
		// Children are matched by GameObject name, inactive ones included; a missing name is
		// simply skipped.
		Component[] tms = GetComponentsInChildren<TextMesh>(true);
		foreach(Component c in tms){
			if (c.name.Equals("name")){
				(c as TextMesh).text = test.name;
			}
			if (c.name.Equals("scoreLast")){
				(c as TextMesh).text = Localizator.translate("#last") + ": " + test.lastResult;
			}
			if (c.name.Equals("scoreBest")){
				(c as TextMesh).text = Localizator.translate("#best") + ": " + test.bestResult;
			}

			if (c.name.Equals("fullVersionLabel")){
				// "Soon" takes priority over full-version-only; otherwise the label is cleared.
				if (test.Soon()) {
					(c as TextMesh).text = "very soon";
				} else if (test.FullVersionOnly()) {
					(c as TextMesh).text = Localizator.translate("#fullVersion");
				} else {
					(c as TextMesh).text = string.Empty;
				}
			}
		}
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
