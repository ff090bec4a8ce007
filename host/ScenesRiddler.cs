// The tile riddler's scene: a small level of units on the 64-unit grid, read by TileLevel at Awake.
//   y3  . . - . . . .     - partition between (2,2) and (2,3)
//   y2  . B H B W . E     H hero, B box, W water, E exit
//   y1  . W . B B . .     S stone
//   y0  . . S . . . .
using UnityEngine;

public static partial class Scenes {

	static void BuildRiddler() {
		RiddlerSage sage = BuildApp<RiddlerSage>();
		sage.skin = new RiddlerSkin { prefabs = new RiddlerSkinPrefabs(), sounds = new RiddlerSkinSounds { boxToWater = Clip("boxToWater") } };
		Counter timer = GameObject.Find("timer").GetComponent<Counter>();
		timer.initialValue = timer.value = 120;
		timer.initialTickingMode = Counter.TickingMode.DecreasingByTime;
		timer.actionOnElapsed = "timeOver";
		FinishApp(sage);

		GameObject level = Make("level", null, 0, -2000);
		RiddlerHero hero = TileUnit<RiddlerHero>("hero", level, Unit.Type.Hero, 2, 2);
		hero.unit = hero;
		hero.gameObject.AddComponent<Touchable>();
		hero.gameObject.AddComponent<Autoalignment>();
		hero.gameObject.AddComponent<Rigidbody>();
		Box3D(hero.gameObject, 60, 60);
		TileUnit<Unit>("box1", level, Unit.Type.Box, 1, 2);
		TileUnit<Unit>("box2", level, Unit.Type.Box, 3, 2);
		TileUnit<Unit>("box3", level, Unit.Type.Box, 3, 1);
		TileUnit<Unit>("box4", level, Unit.Type.Box, 4, 1);
		TileUnit<Unit>("water1", level, Unit.Type.Water, 4, 2);
		TileUnit<Unit>("water2", level, Unit.Type.Water, 1, 1);
		TileUnit<Unit>("stone", level, Unit.Type.Stone, 2, 0);
		Partition partition = TileUnit<Partition>("partition", level, Unit.Type.Partition, 2, 2.5f);
		partition.dir = Go.HorizontalVertical.Horizontal;
		Unit exit = TileUnit<Unit>("exit", level, Unit.Type.Exit, 6, 2);
		exit.gameObject.AddComponent<Bonus>().points = 10;
		Box3D(exit.gameObject, 60, 60);
	}

	/// <summary>A unit at the centre of cell (x, y) of the level.</summary>
	static T TileUnit<T>(string name, GameObject level, Unit.Type type, float x, float y) where T : Unit {
		GameObject go = Make(name, level, x * 64 + 32, y * 64 + 32);
		Sprited(go, type.ToString().ToLowerInvariant());
		T unit = go.AddComponent<T>();
		unit.type = type;
		return unit;
	}
}
