// The ReadClock scene: a clock face whose hands and "p.m." label follow "timeCounter", four digit
// boxes HH:MM to fill from the digit palette.
using UnityEngine;

public static partial class Scenes {

	static void BuildReadClock() {
		ReadClockSage sage = BuildApp<ReadClockSage>();
		GameObject play = GameObject.Find("screenPlay");
		GameObject clock = Make("clock", play, -250, -20);
		Sprited(clock, "clockFace");
		Counter time = MakeCounter("timeCounter", clock, 0, Counter.TickingMode.None, App.State.All);
		Hand(clock, time, ClockHand.Type.Hour, 120);
		Hand(clock, time, ClockHand.Type.Minute, 180);
		Label("amPmLabel", clock, time, 0, -100).textMeshMask = "am.pm.";
		for (int i = 0; i < 4; i++) {
			AnswerBox box = Sprited(Make("answerBox" + i, play, 160 + 80 * i + (i < 2 ? 0 : 40), 150), "answerBoxEmpty").gameObject.AddComponent<AnswerBox>();
			box.bonusPoints = sage.GetBonusPoints();
			box.penaltyPoints = sage.GetPenaltyPoints();
		}
		Text(Make("colon", play, 340, 150), ":");
		AnswerPieces(sage, 200, 0);
		FinishApp(sage);
	}

	/// <summary>A hand turned by the counter; its child "...Tip" marks where it points.</summary>
	static void Hand(GameObject clock, Counter time, ClockHand.Type type, float length) {
		string name = type == ClockHand.Type.Hour ? "hourHand" : "minuteHand";
		GameObject hand = Make(name, clock);
		hand.AddComponent<ClockHand>().type = type;
		CounterListener l = hand.AddComponent<CounterListener>();
		l.counter = time;
		Make(name + "Tip", hand, length, 0);
	}
}
