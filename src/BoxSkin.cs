/*
 * Holds the look for a Box: the parent object name, background material, font and character size.
 * ApplySkin moves the box under that parent, sets the background material and restyles every text
 * in it.
 */
using UnityEngine;
using System;

[Serializable]
public class BoxSkin {
	public string parentName;

	public Font font;
	public Material backgroundMaterial;
	public float characterSize=9;

	public BoxSkin() {

	}
	
	internal void ApplySkin(Box box) {

		Go.SetParentGameObject(box.gameObject, parentName);

		if (box.backgroundGo != null) {
			box.backgroundGo.GetComponent<Renderer>().material =backgroundMaterial;
		}

		// Passing true includes inactive children, so texts hidden at this moment are restyled
		// too.
		Component[] texts = box.gameObject.GetComponentsInChildren(typeof(TextMesh), true);
		foreach (Component c in texts) {
			Go.SetFont(c.gameObject, font, App.app.sage.sagePrefabs.answerFontStyle, characterSize);
		}
		
	}
}
