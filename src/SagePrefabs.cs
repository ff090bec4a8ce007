/*
 * Serializable sage assets: ActivateSage applies the font fields to the answer prefab, and
 * OnRoundComplete plays the clip.
 */
using UnityEngine;
using System;

[Serializable]
public class SagePrefabs{
  public AudioClip roundComplete;
  public GameObject answerBox;
  public Font answerFont;
  public FontStyle answerFontStyle;
  public float answerCharacterSize;
}
