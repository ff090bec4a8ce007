using UnityEngine;

/// <summary>
/// Estimates text widths of a TextMesh without rendering: an em is characterSize * fontSize / 10
/// world units and an average character is 0.6 em wide.
/// </summary>
public class TextSizer {

	public static int defaultFontSize = 16;
	TextMesh textMesh;

	public TextSizer(TextMesh textMesh) {
		this.textMesh = textMesh;
	}

	public float GetTextWidth(string text) {
		int fontSize = textMesh.fontSize == 0 ? defaultFontSize : textMesh.fontSize;
		return text.Length * textMesh.characterSize * fontSize * 0.06f;
	}
}
