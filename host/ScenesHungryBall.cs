// The HungryBall scene: a ball swiped around a walled arena eats food, dodges bombs and reaches
// the end point.
using UnityEngine;

public static partial class Scenes {

	static void BuildHungryBall() {
		HungryBallSage sage = BuildApp<HungryBallSage>();

		GameObject hero = Prefab("ball");
		Sprited(hero, "ball");
		Box3D(hero, 36, 36);
		hero.AddComponent<Rigidbody>();
		hero.AddComponent<Touchable>();
		HungryBallHero h = hero.AddComponent<HungryBallHero>();
		h.OnStickIn = Clip("stickIn");
		h.OnStickOut = Clip("stickOut");
		h.OnSwip = Clip("swip");
		sage.jumpingHero = hero;

		GameObject wall = Prefab("wall");
		Sprited(wall, "wall");
		Box3D(wall, 1, 1);
		wall.AddComponent<Wall>();
		sage.arenaWallPrefab = wall;

		GameObject emitters = GameObject.Find("emitters");
		// The inspector's references, as SageEmitters.FindGos finds them again each round.
		// name, points, extra time, to collect, rate, start delay, on screen, life min, life max
		SageEmitters se = sage.sageEmitters;
		se.food = BonusEmitter(emitters, "Food", 10, 0, 1, 0.5f, 0.5f, 3, 0, 0);
		se.bomb = BonusEmitter(emitters, "Bomb", -50, 0, 0, 0.25f, 2, 0, 10, 15);
		se.endPoint = BonusEmitter(emitters, "EndPoint", 50, 0, 1, 1, 0.5f, 1, 0, 0);
		se.extraTime = BonusEmitter(emitters, "ExtraTime", 0, 10, 0, 0.1f, 5, 1, 6, 6);
		se.sack = BonusEmitter(emitters, "Sack", 100, 0, 0, 1, 0.5f, 1, 6, 6);
		se.general = BonusEmitter(emitters, "General", 5, 0, 0, 0, 0, 0, 0, 0);
		foreach (Emitter e in new[] { se.food, se.bomb, se.endPoint, se.extraTime, se.sack }) e.watchHero = true;
		FinishApp(sage);
	}

	/// <summary>The emitter "emitterNAME" of bonuses inside the arena box "b0".</summary>
	static Emitter BonusEmitter(GameObject parent, string name, float points, float extraTime, int toCollect,
			float rate, float delay, int onScreen, float lifeMin, float lifeMax) {
		GameObject item = Prefab(name.ToLower());
		Sprited(item, name.ToLower());
		Box3D(item, 40, 40);
		Bonus b = item.AddComponent<Bonus>();
		b.points = points;
		b.extraTime = extraTime;
		b.toCollect = toCollect;
		Emitter e = MakeEmitter("emitter" + name, parent, item, "b0", Sprites(name.ToLower(), 3));
		e.maxRandomPosition = new Vector3(Sage.arenaWidth, Sage.arenaHeight);
		e.rate = rate;
		e.startDelay = delay;
		e.maxParticles = onScreen;
		e.lifeTimeMin = lifeMin;
		e.lifeTimeMax = lifeMax;
		return e;
	}
}
