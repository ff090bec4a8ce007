/*
 * Runs a clock-reading round. Each round picks a random time that fits the level, animates the
 * time counter from zero up to it, and sets that time's hour and minute digits as questions on up
 * to four answer boxes. CreateSageGameObjects must run before CreateRoundPieces, because it looks
 * up the boxes that CreateRoundPieces fills. The round ends when no box is left unanswered. The
 * level counts as passed when points exceed a threshold that grows with the round number.
 * ClockHand turns a hand from a Counter's data each time it is notified.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[System.Serializable]
public class ReadClockSagePrefabs {
	public GameObject readClockAnalogFace;
	public GameObject clockAmPmLabel;
	public GameObject anchorHandHour;
	public GameObject anchorHandMinute;
}


// Level0: only full hours, hours to 12
// Level1: full hours, hours to 24
// Level2: [Nx15min] hours to 24, % 15 minutes = 0
// Level3: [Nx5min] hours to 24, % 5 = 0
// Level4: all
public class ReadClockSage : Sage {
	public ReadClockSagePrefabs prefabs;
	public AnswerBox answerBox0;
	public AnswerBox answerBox1;
	public AnswerBox answerBox2;
	public AnswerBox answerBox3;
	public static float levelSuccesedPoints = 200;
	/// <summary>
	/// Seconds returned by the previous GetTimeForLevel call. The value -1 means none yet, since no
	/// generated time is negative.
	/// </summary>
	private float lastValue = -1;
	
	public override void CreateSageGameObjects () {
		base.CreateSageGameObjects();
		// Looked up by scene object name; if the object is absent, Find returns null and the
		// GetComponent call throws.
		answerBox0 = GameObject.Find("answerBox0").GetComponent<AnswerBox>();
		answerBox1 = GameObject.Find("answerBox1").GetComponent<AnswerBox>();
		answerBox2 = GameObject.Find("answerBox2").GetComponent<AnswerBox>();
		answerBox3 = GameObject.Find("answerBox3").GetComponent<AnswerBox>();
	}
	
	public override void OnDuplicate (GameObject original, Touchable touchable) {
		Answer answer = touchable.GetComponent<Answer>();
		if (answer != null) {
			answer.SetAsJustDuplicated();
		}
	}

	public override void OnTouchUp (Swip swip) {
		Answer answer = swip.touchable.GetComponent<Answer>();
		if (answer != null) {
			answer.OnEndDrag(swip);
		}
	}
	
	public override void CreateRoundPieces (int level) {
		Counter.RefreshAllListeners();
		// ustaw licznik
		float seconds = GetTimeForLevel(level);
		Counter timeCounter = GameObject.Find("timeCounter").GetComponent(typeof(Counter)) as Counter;
		timeCounter.SetValue(0);
		float speed = 2;
		timeCounter.SetValueToAdd(seconds, true, speed);
		timeCounter.DataToUi();

		// Example: 49500 seconds gives hours 13, so box0 gets 1 and box1 gets 3; minutes = 49500 %
		// 3600 / 60 = 2700 / 60 = 45, so box2 gets 4 and box3 gets 5.
		int hours = (int)Mathf.Floor(seconds / 3600);
		// The tens-of-hours box is hidden below 10 hours, so 9:05 uses only three boxes.
		if (hours >= 10) {
			answerBox0.gameObject.SetActive(true);
			answerBox0.SetQuestion(hours/10);
		} else {
			answerBox0.gameObject.SetActive(false);
		}
		answerBox1.SetQuestion(hours % 10);
		

		int minutes = (int)Mathf.Floor(seconds % 3600 / 60);
		answerBox2.SetQuestion(minutes / 10);
		answerBox3.SetQuestion(minutes % 10);

	}

	/// <summary>
	/// Int Random.Range excludes its upper bound: hours are 0..11 at level 0 and 0..23 from level
	/// 1. Levels 0 and 1 keep minutes at 0, level 2 gives 15, 30 or 45, level 3 gives 5..55 in
	/// steps of 5, and level 4 and up give 0..59. Example: level 3 with hour 7 and factor 4 gives
	/// 7*3600 + 20*60 = 26400.
	/// </summary>
	public float GetTimeForLevel (int level) {
		float secs;
		float hour = Random.Range(0, 12);
		float minutes = 0;

		if (level >= 1) {
			hour = Random.Range(0, 12*2);
		}
		if (level == 2) {
			minutes = Random.Range(1, 4)*15;
		}
		if (level == 3) {
			minutes = Random.Range(1, 12)*5;
		}
		if (level >= 4) {
			minutes = Random.Range(0, 60);
		}
		secs = 60 * 60 * hour + minutes * 60;
		// no repetition
		if (secs == lastValue) {
			secs = GetTimeForLevel(level);
		}
		lastValue = secs;
		return secs;
	}
	
	public override bool BalloonsPrize() {
		return LevelSuccessed();
	}

	public override bool LevelSuccessed () {
		// Strictly greater than 200 × (round + 1); for example, round 2 needs more than 600
		// points.
		return App.app.points.value > levelSuccesedPoints * (App.app.round.Int() + 1);
	}

	public override bool IsRoundCompleted () {
		// UnansweredAnswerBoxes is compared with zero or less, so the round completes once every
		// box has an answer.
		return UnansweredAnswerBoxes() <= 0;
	}

	public override bool IsAnswerValue (string s) {
		// Only digit strings are accepted, matching the single digits set as questions on the
		// boxes.
		return IsDigit(s);
	}



	public override int LevelsCount () {
		return 20000;
	}
}

public class ClockHand : MonoBehaviour, ICounterListener {
	public Type type;
	
	public enum Type {
		Minute,
		Hour
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void OnDataChange (Counter counter) {
		// The hour hand turns 30 degrees per hour. The minute hand turns value / 10 degrees, so
		// 3600 seconds is one full turn. Subtracting from 90 makes the angle grow clockwise from
		// the top; for example, 3 hours gives 90 - 90 = 0.
		float deg = type == Type.Hour ? counter.Hours() * 30 : counter.value / 10;
		deg = 90 - deg;
		
		gameObject.transform.rotation = Quaternion.Euler(0, 0, deg);
	}
}

public class TimeParts {
	public int time;
}
