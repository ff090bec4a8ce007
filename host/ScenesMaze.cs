// The Maze scene: a generated maze whose walls share one material; a hero swiped along its
// corridors collects the bonuses that GridStarters place on its cells.
using UnityEngine;

public static partial class Scenes {

	static void BuildMaze() {
		Maze1Sage sage = BuildApp<Maze1Sage>();
		sage.mazeSkin = new MazeSkin { mazeParams = new MazeSkinMazeParams() };
		// Both wall prefabs get this one material as sharedMaterial, so a change to it shows on
		// every wall.
		Material wallMaterial = new Material { name = "wall" };
		sage.vWall = Prefab("vWall");
		sage.hWall = Prefab("hWall");
		Sprited(sage.vWall, "wall").sharedMaterial = wallMaterial;
		Sprited(sage.hWall, "wall").sharedMaterial = wallMaterial;
		sage.waitingRoom = Prefab("waitingRoom");
		Sprited(sage.waitingRoom, "waitingRoom");

		// Cell [0,0] sits at the maze's origin, so the largest maze (17 x 9) fits the play screen.
		GameObject maze = Make("maze", GameObject.Find("workArea"), -512, -330);
		Make("waitingRooms", maze);
		Make("walls", maze);
		// actors is the target name given to the bonus emitter below.
		Make("actors", maze);

		GameObject hero = Prefab("hero");
		Sprited(hero, "hero");
		Box3D(hero, 40, 40);
		// The hero uses 3D physics, a Rigidbody with a 3D box, unlike the 2D bodies of the Gedi
		// scene.
		hero.AddComponent<Rigidbody>();
		hero.AddComponent<MazeDriverB>();
		hero.AddComponent<Touchable>();
		hero.AddComponent<FxStart>().workingState = Game.State.All;

		GameObject bonus = Prefab("bonus");
		Sprited(bonus, "bonus");
		Box3D(bonus, 40, 40);
		// Each bonus is worth 10 points and 5 extra time, with toCollect set to 1.
		Bonus b = bonus.AddComponent<Bonus>();
		b.points = 10;
		b.extraTime = 5;
		b.toCollect = 1;
		bonus.AddComponent<FxStart>().workingState = Game.State.All;
		Emitter general = MakeEmitter("emitterGeneral", GameObject.Find("emitters"), bonus, "actors", Sprites("bonus", 6));

		GameObject app = GameObject.Find("app");
		// Only the hero starter has no emitter and takes the hero prefab as its actor. The three
		// bonus starters share emitterGeneral and allow 1, 3 and 4 instances.
		Starter(app, "heroStarter", GridStarter.InitCellWay.nearest, "", 1, null).actor = hero;
		Starter(app, "farBonusStarter", GridStarter.InitCellWay.farest, "levelOrd", 1, general);
		Starter(app, "deadEndBonusStarter", GridStarter.InitCellWay.randomDeadCell, "levelOrdMinus1", 3, general);
		Starter(app, "randomBonusStarter", GridStarter.InitCellWay.random, "levelOrdMinus1", 4, general);
		FinishApp(sage);
	}

	static GridStarter Starter(GameObject parent, string name, GridStarter.InitCellWay way, string howMuch, int max, Emitter emitter) {
		GridStarter s = Make(name, parent).AddComponent<GridStarter>();
		s.initCellWay = way;
		s.howMuch = howMuch;
		s.maxInstances = max;
		s.emitter = emitter;
		// shullfeEmitter is on for every starter; only the way, the amount key, the maximum and
		// the emitter vary.
		s.shullfeEmitter = true;
		s.prelevelParentName = "";
		return s;
	}
}
