/*
 * Drives the readclock scene through Scenes.Start and Program.Act and checks its state through
 * scene objects found by name. One test plays a first round by dragging the time's digits into the
 * answer boxes. One samples GetTimeForLevel and CreateRoundPieces many times. One sets the time
 * counter directly and reads back the hand directions and the a.m./p.m. label, and one checks
 * BalloonsPrize against points and round. Each test starts the scene afresh, and the helpers
 * depend on that scene's object names.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ReadClockTests {

	static Counter Time() {
		return GameObject.Find("timeCounter").GetComponent<Counter>();
	}

	static AnswerBox Box(int i) {
		ReadClockSage s = (ReadClockSage)App.app.sage;
		// Index 0 is the tens-of-hours box, 1 the hour units, and 2 and 3 the minute digits, which
		// the digit checks below rely on.
		return new[] { s.answerBox0, s.answerBox1, s.answerBox2, s.answerBox3 }[i];
	}

	/// <summary>Where a hand points, as a unit vector from the clock's centre.</summary>
	static Vector3 Pointing(string hand) {
		Vector3 d = GameObject.Find(hand + "Tip").transform.position - GameObject.Find("clock").transform.position;
		// Dividing by the magnitude gives a unit vector, so AssertNear compares only direction,
		// whatever the hand's length.
		return d / d.magnitude;
	}

	static void AssertNear(Vector3 expected, Vector3 actual) {
		Assert.True((expected - actual).magnitude < 0.001f, expected + " != " + actual);
	}

	[Fact]
	public void ReadsTheClockByDraggingTheDigitsOfTheTime() {
		Scenes.Start("readclock");
		Program.Act("tap newGame");
		Program.Act("wait 3");
		int seconds = (int)Time().value;
		int hour = seconds / 3600;
		Assert.True(seconds % 3600 == 0 && hour < 12);
		Assert.Equal(hour >= 10, GameObject.Find("answerBox0") != null);
		// Angles run anticlockwise from the x-axis, so 12 o'clock is 90 degrees and each hour
		// turns the hand 30 degrees clockwise; hour 3 gives 0 degrees, pointing right.
		float deg = (90 - hour * 30) * Mathf.Deg2Rad;
		AssertNear(new Vector3(Mathf.Cos(deg), Mathf.Sin(deg), 0), Pointing("hourHand"));
		AssertNear(Vector3.up, Pointing("minuteHand"));
		// Four characters HHMM with minutes 00; hour 7 gives "0700", and the loop skips index 0
		// because the tens box exists only from hour 10.
		string digits = (hour / 10) + "" + (hour % 10) + "00";
		for (int i = hour >= 10 ? 0 : 1; i < 4; i++) {
			Assert.Equal(digits[i].ToString(), Box(i).correctValue);
			Program.Act("drag " + digits[i] + " answerBox" + i);
			Assert.Equal(AnswerBox.State.userAnswered, Box(i).state);
		}
		Assert.True(App.app.points.RealValue() > 0);
		Assert.Equal(App.State.GameFxTransition, App.app.state);
		// The wait lets the transition finish; afterwards the level is 1 and the counter holds a
		// different time.
		Program.Act("wait 2");
		Assert.Equal(1, App.app.sage.currentLevel);
		Assert.NotEqual(seconds, (int)Time().RealValue());
	}

	[Fact]
	public void DrawsTimesByTheLevelRuleAndAsksForTheirDigits() {
		Scenes.Start("readclock");
		OneScreen.SetCameraAtScreen(OneScreen.screenPlay);
		ReadClockSage sage = (ReadClockSage)App.app.sage;
		float last = -1;
		for (int n = 0; n < 300; n++) {
			int level = n % 5;
			float secs = sage.GetTimeForLevel(level);
			// Consecutive draws must differ even though the level changes on every call.
			Assert.NotEqual(last, secs);
			last = secs;
			int h = (int)secs / 3600, m = (int)secs % 3600 / 60;
			// Level 0 stays below 12 hours, higher levels below 24, and every time is a whole
			// number of minutes.
			Assert.True(h < (level == 0 ? 12 : 24) && m < 60 && secs % 60 == 0);
			Assert.True(level > 1 || m == 0);
			Assert.True(level != 2 || new[] { 15, 30, 45 }.Contains(m));
			Assert.True(level != 3 || (m % 5 == 0 && m > 0));
		}
		for (int n = 0; n < 50; n++) {
			sage.CreateRoundPieces(4);
			int secs = (int)Time().RealValue(), h = secs / 3600, m = secs % 3600 / 60;
			Assert.Equal(h >= 10, Box(0).gameObject.activeSelf);
			if (h >= 10) {
				Assert.Equal((h / 10).ToString(), Box(0).correctValue);
			}
			Assert.Equal(new[] { h % 10, m / 10, m % 10 }.Select(d => d.ToString()), new[] { 1, 2, 3 }.Select(i => Box(i).correctValue));
			Assert.True(new[] { 1, 2, 3 }.All(i => Box(i).isWaitingForAnswer()));
		}
	}

	[Fact]
	public void HandsAndLabelFollowTheTimeCounter() {
		Scenes.Start("readclock");
		OneScreen.SetCameraAtScreen(OneScreen.screenPlay);
		Counter time = Time();
		TextMesh label = GameObject.Find("amPmLabel").GetComponent<TextMesh>();
		time.SetValue(3 * 3600);
		AssertNear(Vector3.right, Pointing("hourHand"));
		AssertNear(Vector3.up, Pointing("minuteHand"));
		time.SetValue(9 * 3600 + 30 * 60);
		// At 9:30 the hour hand is halfway from 9 to 10, so 9*30+15 = 285 degrees clockwise from
		// 12.
		float deg = (90 - 285) * Mathf.Deg2Rad;
		AssertNear(new Vector3(Mathf.Cos(deg), Mathf.Sin(deg), 0), Pointing("hourHand"));
		AssertNear(Vector3.down, Pointing("minuteHand"));
		Assert.Equal("", label.text);
		// One minute before noon still shows no label; it switches to p.m. exactly at 12*3600
		// seconds.
		time.SetValue(12 * 3600 - 60);
		Assert.Equal("", label.text);
		time.SetValue(12 * 3600);
		Assert.Equal("p.m.", label.text);
		AssertNear(Vector3.up, Pointing("hourHand"));
		time.SetValue(23 * 3600 + 45 * 60);
		Assert.Equal("p.m.", label.text);
		AssertNear(Vector3.left, Pointing("minuteHand"));
	}

	[Fact]
	public void BalloonsComeOnlyWhenTheLevelSucceeded() {
		Scenes.Start("readclock");
		Sage sage = App.app.sage;
		// 201 points are enough at round 0 but not at round 1, where 401 are enough.
		App.app.points.SetValue(201);
		Assert.True(sage.BalloonsPrize());
		App.app.round.SetValue(1);
		Assert.False(sage.BalloonsPrize());
		App.app.points.SetValue(401);
		Assert.True(sage.BalloonsPrize());
	}
}
