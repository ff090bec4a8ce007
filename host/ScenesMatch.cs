// The match game's scene: white icons to drag onto their black silhouettes.
using UnityEngine;

public static partial class Scenes {

	static void BuildMatch() {
		// Everything below goes onto the app scene that BuildApp made, found by name.
		MatchSage sage = BuildApp<MatchSage>();
		GameObject play = GameObject.Find("screenPlay");
		Make("questionsBox", play, 0, 150);
		Make("answersBox", play, 0, -150);
		GameObject icon = Prefab("matchIcon");
		Sprited(icon, "icon");
		Box3D(icon, 100, 100);
		icon.AddComponent<Touchable>();
		icon.AddComponent<MatchIcon>();
		// The icon emitter gets two sets of twelve sprites, animals and toys.
		MakeEmitter("iconEmitter", GameObject.Find("emitters"), icon, "screenPlay", Sprites("animal", 12), Sprites("toy", 12));
		Make("timerLine", play, 0, 390).AddComponent<TimerLine>().horizontal = true;
		// The ghost starts with 3 as remainingTime; the slow-motion effect has fxTime 1 and the
		// whoosh clip.
		Sprited(Make("ghost", play, 300, -350), "ghost").gameObject.AddComponent<FxGhost>().remainingTime = 3;
		FxSlowMotion slow = Sprited(Make("slowMotion", play, -300, -350), "comet").gameObject.AddComponent<FxSlowMotion>();
		slow.fxTime = 1;
		slow.audioClip = Clip("whoosh");
		FinishApp(sage);
	}
}
