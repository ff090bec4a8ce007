using System;
using UnityEngine;

public class TestSetView : MonoBehaviour {
	public TestSet testSet;
	public TextMesh textMesh;
	public String nameofTestSet;

	public void SetTestSet(TestSet testSet) {
		this.testSet = testSet;
		nameofTestSet = testSet.name;
		
		// The TextMesh is looked up once and cached.
		if (textMesh == null) {
			textMesh = (TextMesh)GetComponentInChildren (typeof(TextMesh));
		}
		textMesh.text = testSet.name;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	


}
