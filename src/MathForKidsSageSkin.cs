/*
 * Serializable set of skin assets and settings for MathForKidsSage: the root test-set id, answer
 * sprites, puzzle backgrounds, the highlighter prefab and the confetti sprite.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable()]
public class MathForKidsSageSkin {

    public string rootTestSetId;
    public Sprite answerUntouched;
    public Sprite answerCorrect;
    public Sprite answerIncorrect;

    public float bubbleSize = 100.0f;
    public List<Sprite> backgroundPuzzleSprites;
    public GameObject questionViewHighlighter2;
    public Sprite answerCorrectConfetti;

    public MathForKidsSageSkin()
    {
    }
}
