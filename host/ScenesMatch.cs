// The match game's scene: white icons to drag onto their black silhouettes.
using UnityEngine;

public static partial class Scenes {

	static void BuildMatch() {
		MatchSage sage = BuildApp<MatchSage>();
		GameObject play = GameObject.Find("screenPlay");
		Make("questionsBox", play, 0, 150);
		Make("answersBox", play, 0, -150);
		GameObject icon = Prefab("matchIcon");
		Sprited(icon, "icon");
		Box3D(icon, 100, 100);
		icon.AddComponent<Touchable>();
		icon.AddComponent<MatchIcon>();
		MakeEmitter("iconEmitter", GameObject.Find("emitters"), icon, "screenPlay", Sprites("animal", 12), Sprites("toy", 12));
		FinishApp(sage);
	}
}
