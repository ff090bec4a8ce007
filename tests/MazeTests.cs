/*
 * Checks the maze game and its grid: swiping the hero to bonuses, larger mazes each level, a hero
 * that outlives its round, wall laying, generation by seed, raycasts along corridors and the
 * picking of start cells. Steps is a breadth first search over open sides that gives each
 * reachable cell its distance, used to steer the hero one cell nearer the bonus per swipe and to
 * prove a maze connected. Dirs and Vecs share the side order of MazeCell.walls and Neighbour, so
 * sides s and (s + 2) % 4 are opposite.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MazeTests {

	static readonly string[] Dirs = { "up", "right", "down", "left" };
	static readonly Vector3[] Vecs = { Vector3.up, Vector3.right, Vector3.down, Vector3.left };

	static MazeGrid Grid() { return App.app.sage.GetMazeGrid(); }

	/// <summary>Steps along open sides from the cell, by breadth first search.</summary>
	static Dictionary<MazeCell, int> Steps(MazeCell from) {
		// from gets 0 and each newly reached cell one more than the cell it was reached from;
		// walled sides are never crossed, so a missing key means unreachable.
		var d = new Dictionary<MazeCell, int> { { from, 0 } };
		var q = new Queue<MazeCell>(new[] { from });
		while (q.Count > 0) {
			MazeCell c = q.Dequeue();
			for (int s = 0; s < 4; s++) {
				// A null Neighbour at the grid edge is skipped.
				MazeCell n = c.walls[s] ? null : c.Neighbour(s);
				if (n != null && !d.ContainsKey(n)) { d[n] = d[c] + 1; q.Enqueue(n); }
			}
		}
		return d;
	}

	/// <summary>The hero is on a cell centre or between two cells with no wall between them.</summary>
	static void AssertInCorridor(GameObject hero) {
		MazeGrid g = Grid();
		// Position in cell units from the grid origin; the 1e-4 added before Floor keeps a value
		// just under a whole number from dropping a cell.
		Vector3 p = (hero.transform.localPosition - g.origin) / g.cellSize;
		int x0 = (int)System.Math.Floor(p.x + 1e-4f), y0 = (int)System.Math.Floor(p.y + 1e-4f);
		// More than 1e-3 past a whole cell position counts as between cells; between on both axes
		// is off any corridor.
		bool between = p.x - x0 > 1e-3f, betweenY = p.y - y0 > 1e-3f;
		Assert.False(between && betweenY);
		// Between x0 and x0 + 1 needs no wall on x0's right side, and likewise up for y.
		if (between) Assert.False(g.Cell(x0, y0).IsWallRight());
		if (betweenY) Assert.False(g.Cell(x0, y0).IsWallUp());
	}

	[Fact]
	public void SwipesTheHeroToTheBonusAndTheNextMazeIsLarger() {
		Scenes.Start("maze");
		Program.Act("tap newGame");
		// The first level is 4 by 3; the next is 5 by 4.
		Assert.Equal(new[] { 4, 3 }, new[] { Grid().cols, Grid().rows });
		GameObject hero = GameObject.Find("hero");
		Bonus bonus = Object.FindObjectsOfType<Bonus>().Single();
		Assert.False(hero.GetComponent<SpriteRenderer>().enabled);
		// The hero's start effect is timed before the bonus's, and both are shown within 2
		// seconds.
		Assert.True(hero.GetComponent<FxStart>().time < bonus.GetComponent<FxStart>().time);
		Program.Act("wait 2");
		Assert.True(hero.GetComponent<SpriteRenderer>().enabled && bonus.GetComponent<SpriteRenderer>().enabled);

		// Each swipe goes to an open side whose neighbour is nearer the bonus by BFS distance, the
		// lowest such index first; 80 swipes bound the loop.
		for (int i = 0; i < 80 && Bonus.BonusesCount() > 0; i++) {
			MazeCell at = Grid().localPosToMazeCell(hero.transform.localPosition);
			var steps = Steps(Grid().localPosToMazeCell(bonus.transform.localPosition));
			int side = Enumerable.Range(0, 4).First(s => !at.walls[s] && steps[at.Neighbour(s)] < steps[at]);
			Program.Act("swipe hero " + Dirs[side]);
			AssertInCorridor(hero);
			// Lifting the finger stopped it.
			Vector3 stopped = hero.transform.localPosition;
			Program.Act("wait 0.3");
			Assert.Equal(stopped, hero.transform.localPosition);
		}
		Assert.Equal(0, Bonus.BonusesCount());
		Assert.Equal(App.State.GameFxTransition, App.app.state);
		Program.Act("wait 2");
		// Collecting the bonus gave 10 points once the effects ran.
		Assert.Equal(10, App.app.points.value);
		Program.Act("wait 10");
		Assert.Equal(new[] { 5, 4 }, new[] { Grid().cols, Grid().rows });
		// Level 1 places a far, a random and a dead-end bonus (while a free dead end is left).
		int placed = Bonus.BonusesCount();
		Assert.True(placed == 3 || placed == 2 && !Grid().freeCells.Exists(c => c.CouldBeWaitingRoom()));
		Assert.Equal(10, App.app.points.RealValue());
		// The bonuses and the hero must all stand on different positions.
		var cells = Object.FindObjectsOfType<Bonus>().Select(b => b.transform.localPosition).ToList();
		cells.Add(GameObject.Find("hero").transform.localPosition);
		Assert.Equal(cells.Count, cells.Distinct().Count());
	}

	[Fact]
	public void AHeroThrownOutWithItsRoundLeavesInItsTimeThoughMovedAndMeetsNoBonus() {
		Scenes.Start("maze");
		Program.Act("tap newGame");
		Program.Act("wait 2");
		// The old hero stands off the next hero's start cell and off the bonus.
		GameObject old = GameObject.Find("hero");
		Vector3 start = old.transform.localPosition, far = Object.FindObjectsOfType<Bonus>().Single().transform.localPosition;
		// Moves the old hero to the first cell that is neither its start nor the bonus.
		old.transform.localPosition = Grid().CellArray.Select(c => c.cellPos()).First(p => p != start && p != far);
		Vector3 at = Camera.main.WorldToScreenPoint(old.transform.position);
		// The finger goes down on the old hero before StartLevel(1) replaces the round.
		EngineHost.SetMouse(at, true);
		EngineHost.Frame(Program.FrameTime);
		App.app.StartLevel(1);
		MazeCell cell = Grid().localPosToMazeCell(old.transform.localPosition);
		// 25 units along the cell's first open side; the six frames below move the finger up to
		// 150 units.
		Vector3 way = Vecs[Enumerable.Range(0, 4).First(s => !cell.walls[s])] * 25;
		Bonus bonus = Object.FindObjectsOfType<Bonus>().First();
		// The new level's first bonus is put under the old hero, so a meeting would show.
		bonus.transform.localPosition = old.transform.localPosition;
		// The finger goes on: the old hero is asked to move along its corridor.
		for (int i = 1; i <= 6; i++) {
			EngineHost.SetMouse(at + way * i, true);
			EngineHost.Frame(Program.FrameTime);
		}
		EngineHost.SetMouse(at + way * 6, false);
		Program.Run(Fxy.fxTime);
		// After one Fxy.fxTime the old hero is destroyed, which Unity's bool conversion reads as
		// false; no points were scored and the bonus stays active.
		Assert.False(old);
		Assert.Equal(0, App.app.points.RealValue());
		Assert.Equal(Object.FindObjectsOfType<Bonus>().Length, Bonus.BonusesCount());
		Assert.True(bonus.gameObject.activeSelf);
	}

	[Fact]
	public void LaysEachWallOnceInOneColourAndAWaitingRoomPerDeadEnd() {
		Scenes.Start("maze");
		Program.Act("tap newGame");
		foreach (int level in new[] { 0, 3, 40 }) {
			App.app.StartLevel(level);
			Program.Act("wait 0.5");
			MazeGrid g = Grid();
			// Size grows by one per level up to 17 by 9: levels 0, 3 and 40 give 4x3, 7x6 and the
			// cap.
			Assert.Equal(Mathf.Min(level + 4, 17), g.cols);
			Assert.Equal(Mathf.Min(level + 3, 9), g.rows);
			// For 4x3: 4 × 4 + 5 × 3 = 31 edges, less 11 passages, leaves 20 walls.
			Transform[] walls = GameObject.Find("walls").transform.Cast<Transform>().ToArray();
			// Every edge of the grid but the cells - 1 passages of a perfect maze.
			Assert.Equal((g.rows + 1) * g.cols + (g.cols + 1) * g.rows - (g.cols * g.rows - 1), walls.Length);
			// Distinct positions mean no wall is laid twice; all share one material that is not
			// white.
			Assert.Equal(walls.Length, walls.Select(w => w.localPosition).Distinct().Count());
			Material m = walls[0].GetComponent<Renderer>().sharedMaterial;
			Assert.All(walls, w => Assert.Same(m, w.GetComponent<Renderer>().sharedMaterial));
			Assert.NotEqual(Color.white, m.color);
			// One waiting room child per cell that could be one.
			Assert.Equal(g.CellArray.Count(c => c.CouldBeWaitingRoom()), GameObject.Find("waitingRooms").transform.childCount);
		}
	}

	[Fact]
	public void GeneratesPerfectMazesRepeatableBySeed() {
		var p = new MazeSkinMazeParams();
		foreach (int seed in new[] { 1, 42, 29999 }) {
			MazeGrid g = MazeGenerator.GenerateMaze(seed, 17, 9, false, Vector2.zero, p);
			int open = 0;
			foreach (MazeCell c in g.CellArray) {
				for (int s = 0; s < 4; s++) {
					MazeCell n = c.Neighbour(s);
					// A side must agree with the neighbour's opposite side, and be closed where
					// there is no neighbour.
					Assert.True(n == null ? c.walls[s] : c.walls[s] == n.walls[(s + 2) % 4]);
					if (!c.walls[s]) open++;
				}
			}
			// Open sides count each passage twice: 17 × 9 = 153 cells need 2 × 152 = 304, and with
			// every cell reachable from (0, 0) the maze is connected without loops.
			Assert.Equal(2 * (g.CellArray.Length - 1), open);
			Assert.Equal(g.CellArray.Length, Steps(g.Cell(0, 0)).Count);
			MazeGrid again = MazeGenerator.GenerateMaze(seed, 17, 9, false, Vector2.zero, p);
			// The same seed and arguments give the same walls.
			Assert.Equal(g.CellArray.SelectMany(c => c.walls), again.CellArray.SelectMany(c => c.walls));
		}
	}

	[Fact]
	public void RaycastGoesToTheLastCellBeforeAWall() {
		MazeGrid g = MazeGenerator.GenerateMaze(7, 9, 6, false, Vector2.zero, new MazeSkinMazeParams());
		foreach (MazeCell c in g.CellArray) {
			for (int s = 0; s < 4; s++) {
				MazeCell expected = c;
				while (!expected.walls[s]) expected = expected.Neighbour(s);
				// A slanted swipe counts by its main axis.
				Vector3 slanted = Vecs[s] * 2 + Vecs[(s + 1) % 4];
				Assert.Same(expected, c.RaycastCell(Vecs[s]));
				// Walking while the side is open ends at the edge at the latest, since edge sides
				// are closed; a slanted swipe must reach the same cell.
				Assert.Same(expected, c.RaycastCell(slanted));
			}
		}
	}

	[Fact]
	public void PicksFreeCellsNearestFarestAndDeadEnds() {
		MazeGrid g = MazeGenerator.GenerateMaze(5, 8, 5, false, Vector2.zero, new MazeSkinMazeParams());
		// nearest gives cell (0, 0); farest has the greatest distance in the grid.
		Assert.Same(g.Cell(0, 0), GridStarter.GetCell(g, GridStarter.InitCellWay.nearest));
		int max = g.CellArray.Max(c => c.distance);
		Assert.Equal(max, GridStarter.GetCell(g, GridStarter.InitCellWay.farest).distance);
		int deadEnds = g.freeCells.Count(c => c.CouldBeWaitingRoom());
		// Each randomDeadCell pick is a dead end until as many as were free have been given, then
		// null, so picks are used up.
		for (int i = 0; i < deadEnds; i++) {
			Assert.True(GridStarter.GetCell(g, GridStarter.InitCellWay.randomDeadCell).CouldBeWaitingRoom());
		}
		Assert.Null(GridStarter.GetCell(g, GridStarter.InitCellWay.randomDeadCell));
		var taken = new HashSet<MazeCell>();
		MazeCell cell;
		// random then gives distinct cells until none is left: all cells less the two picked by
		// nearest and farest and the dead ends.
		while ((cell = GridStarter.GetCell(g, GridStarter.InitCellWay.random)) != null) {
			Assert.True(taken.Add(cell));
		}
		Assert.Equal(g.CellArray.Length - 2 - deadEnds, taken.Count);
	}
}
