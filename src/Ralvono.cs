/*
 * Holds the serialized settings and progress counters of the game, along with its colour, prefab
 * and sound sets. It computes how long a level lasts from the current iteration.
 */
using UnityEngine;

[System.Serializable]
public class Ralvono
{

	public int levelsCount;
	/*
	 * Increments with each iteration to save in a record the
	 * number of levels, and when reach certain value, calibrates
	 * the time out of each level
	 */
	public int levelIteration;
	public RalvonoSounds sounds;
	public RalvonoPrefabs prefabs;
	public RalvonoColors colors;
	public float draggingScale;
	public float hiPlace;
	public float todayPlace;
	public int incorrectAnswers;
	
	public static int fasterIteration = 6;
	public static float oneDose = 30;
	
	// ---------------------------------------------------

	public Ralvono()
	{
	}
	
	/// <summary>
	/// Level time shrinks in steps of `oneDose` as iterations grow. Iteration 0 gives 7 × 30 = 210,
	/// iteration 5 gives 2 × 30 = 60, and from iteration 6 onward it stays at 30.
	/// </summary>
	public float LevelTime()
	{
		if (levelIteration >= fasterIteration) {
			return oneDose;
		}
		int coefficient = fasterIteration - levelIteration + 1;
		return coefficient * oneDose;
	}
	
}

[System.Serializable]
public class RalvonoColors
{
	public Color answerPattern;
	public Color answerCorrectlyAnswered;
	public Color answerIncorrectlyAnswered;
	
	public RalvonoColors()
	{
	}
}

[System.Serializable]
public class RalvonoPrefabs
{
	public GameObject answer;
	public GameObject pieceText;
	
	public RalvonoPrefabs()
	{
	}
}

[System.Serializable]
public class RalvonoSounds
{
	public AudioClip correctMatch;
	public AudioClip correctAnswer;
	public AudioClip incorrectAnswer;
	public AudioClip click;
	public AudioClip[] balloonsPopsFx;
	
	public RalvonoSounds()
	{
	}
}
