/*
 * Shows a Counter's value on the same object, as text in a TextMesh, through an ICounterListener
 * component, or both, and tints the object each frame. The Counter calls DataToUi after each
 * change. The first call after Clear looks up and caches the components. The text format depends
 * on textMeshMask.
 */
using UnityEngine;
using System;

public class CounterListener : MonoBehaviour {

	public Counter counter;

	public Counter highlightCounter;

	public string textMeshMask;

	public Color normalColor;
	public Color highlightingColor;

	private TextMesh tm;

	public ICounterListener counterListener;
    public bool initialized;
    
	/// <summary>
	/// Resets the cached lookups so the next DataToUi fetches the components again.
	/// </summary>
	public void Clear() {
		tm = null;
		counterListener = null;
		initialized = false;
	}

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		checkHighlighted();	
	}

	void checkHighlighted() {
		// Highlights while the value equals the highlight counter's, and never highlights zero.
		if (highlightCounter != null && counter.value == highlightCounter.value && counter.value != 0) {
			Go.SetColor(gameObject, highlightingColor);
		} else {
			Go.SetColor(gameObject, normalColor);
		}
	}

	public void DataToUi(Counter c) {
		if (!initialized) {
			tm = (TextMesh)GetComponent(typeof(TextMesh));
			counterListener = (ICounterListener)GetComponent(typeof(ICounterListener));
			initialized = true;
		}
		
        if (tm!=null) {
			tm.text = GetFormattedText(c);
		}
        if (counterListener!=null) {
			counterListener.OnDataChange(c);
		}
	}

	/// <summary>
	/// The checks run in order, so a mask with both #levelNo and #value only replaces #levelNo. Any
	/// other mask is used as a numeric format string for the rounded integer.
	/// </summary>
	public string GetFormattedText(Counter c) {
		if ("am.pm.".Equals(textMeshMask)) {
			// Values below 43200, which is twelve hours in seconds, give an empty string.
			return c.value<3600*12 ? string.Empty : "p.m.";
		}

		if ("A3".Equals(textMeshMask)) {
			// Splits the integer into a letter and a number one to three; e.g. 7 gives letter
			// index 2 and 7 % 3 + 1 = 2, so "C-2".
			int letterNo = c.Int() / 3;
			int numberNo = c.Int() % 3 + 1;
			return letter(letterNo) + "-" + numberNo;
		}

		if (textMeshMask.Contains("#levelNo")) {
			return textMeshMask.Replace("#levelNo", (App.app.sage.currentLevel + 1).ToString());
		}

		if (textMeshMask.Contains("#value")) {
			return textMeshMask.Replace("#value", c.Int().ToString());
		}

		return (c.Int()).ToString(textMeshMask);
	}

	private string letter(int letterNo) {
		switch(letterNo) {
		case 0: return "A";
		case 1: return "B";
		case 2: return "C";
		case 3: return "D";
		case 4: return "E";
		}
		return "Z";
	}
}
