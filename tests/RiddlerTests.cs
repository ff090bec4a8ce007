/*
 * Tests of the riddler tile puzzle. Start loads the "riddler" scene and unmutes the App's
 * AudioSource so that played sounds are printed, and Swipe returns those printed sounds. Address
 * reads a named object's Unit cell address, and Cell looks up a TileCell by coordinate. The tests
 * push boxes, sink them in water, run into partitions, stones and the edge, and check that
 * reaching the exit or letting the timer run out rebuilds the scene.
 */
using System;
using UnityEngine;
using Xunit;

// The riddler's level (host/ScenesRiddler.cs): hero at (2,2), partition above it, boxes at (1,2),
// (3,2), (3,1), (4,1), water at (4,2) and (1,1), stone at (2,0), exit at (6,2).
public class RiddlerTests {

	static RiddlerSage Sage { get { return (RiddlerSage)App.app.sage; } }

	static void Start() {
		Scenes.Start("riddler");
		App.app.GetComponent<AudioSource>().mute = false;
	}

	/// <summary>Swipes the hero and returns the sounds played.</summary>
	static string Swipe(string dir) {
		return MatchTests.Said("swipe hero " + dir).Trim();
	}

	static Vector3 Address(string name) {
		return GameObject.Find(name).GetComponent<Unit>().cell.address;
	}

	static TileCell Cell(int x, int y) {
		return Sage.tileLevel.Cell(new Vector3(x, y));
	}

	[Fact]
	public void SinkingABoxAndWalkingToTheExitStartsANewGame() {
		Start();
		App first = App.app;
		Assert.Same(GameObject.Find("hero").transform, Camera.main.transform.parent);
		// The hero at (2,2) pushes the box at (3,2) into the water at (4,2). The second swipe
		// walks the hero onto the cell the water left.
		Assert.Equal("[sound] boxToWater", Swipe("right"));
		Assert.Equal("[sound] click", Swipe("right"));
		Assert.Equal(new Vector3(4, 2), Address("hero"));
		// The position is address * 64 + 32 per axis, so cell (4,2) centres at (288,160).
		Assert.Equal(new Vector3(4 * 64 + 32, 2 * 64 + 32), GameObject.Find("hero").transform.localPosition);
		Swipe("right");
		// The fourth swipe right reaches the exit at (6,2).
		Assert.Contains("[sound] gameOver", Swipe("right"));
		// The scene was built afresh: a new App, the level back at its start, points restarted.
		Assert.NotSame(first, App.app);
		Assert.Same(Sage, App.app.sage);
		Assert.Equal(App.State.GameInProgress, App.app.state);
		Assert.Equal(0, App.app.points.value);
		Assert.Equal(new Vector3(2, 2), Address("hero"));
		Assert.NotNull(GameObject.Find("box2"));
		Assert.Same(GameObject.Find("hero").transform, Camera.main.transform.parent);

		// The timer running out ("timeOver") starts a new game too.
		Swipe("left");
		App second = App.app;
		// Just past 120 seconds, so the timer runs out; the fresh game's timer then reads between
		// 116 and 120.
		Program.Act("wait 120.5");
		Assert.NotSame(second, App.app);
		Assert.Equal(new Vector3(2, 2), Address("hero"));
		Assert.InRange(App.app.timer.value, 116, 120);
	}

	[Fact]
	public void PartitionStoneAndEdgeStopTheHero() {
		Start();
		// A partition and a stone block both cells on either side of them.
		Assert.True(Cell(2, 2).isPartitionUp && Cell(2, 3).isPartitionDown);
		Assert.False(Cell(2, 2).isPartitionDown || Cell(2, 3).isPartitionUp);
		Assert.True(Cell(2, 1).isPartitionDown && Cell(1, 0).isPartitionRight && Cell(3, 0).isPartitionLeft);
		Assert.Null(Cell(2, 0).mainUnit);
		Assert.Same(GameObject.Find("hero").GetComponent<Unit>(), Cell(2, 2).mainUnit);
		Assert.Null(Sage.tileLevel.Cell(new Vector3(-1, 0)));
		Assert.Null(Sage.tileLevel.Cell(new Vector3(0, 64)));
		Assert.NotNull(Sage.tileLevel.Cell(new Vector3(63, 63)));

		// The partition above (2,2) blocks the move up, and the hero stays put.
		Assert.Equal("[sound] incorrectAnswer", Swipe("up"));
		Assert.Equal(new Vector3(2, 2), Address("hero"));
		Assert.Equal("[sound] click", Swipe("down"));
		// The stone at (2,0) gives (2,1) a down partition, so the second swipe down is refused.
		Assert.Equal("[sound] incorrectAnswer", Swipe("down"));
		Assert.Equal(new Vector3(2, 1), Address("hero"));
		Swipe("up");
		Swipe("left");
		Swipe("up");
		// Up, left (pushing box1 to (0,2)) and up bring the hero to (1,3); this left reaches
		// (0,3), and the next would leave the grid.
		Assert.Equal("[sound] click", Swipe("left"));
		Assert.Equal("[sound] incorrectAnswer", Swipe("left"));
		Assert.Equal(new Vector3(0, 3), Address("hero"));
	}

	[Fact]
	public void ABoxMovesOnlyIntoAnOpenCellWithoutABox() {
		Start();
		Swipe("down");
		// Another box beyond: neither box nor hero moves.
		Assert.Equal("[sound] incorrectAnswer", Swipe("right"));
		Assert.Equal(new Vector3(3, 1), Address("box3"));
		Assert.Equal(new Vector3(2, 1), Address("hero"));
		Swipe("up");
		Assert.Equal("[sound] click", Swipe("left"));
		Assert.Equal(new Vector3(0, 2), Address("box1"));
		Assert.Same(GameObject.Find("box1").GetComponent<Unit>(), Cell(0, 2).mainUnit);
		Assert.Equal(new Vector3(1, 2), Address("hero"));
		// The edge beyond the box.
		Assert.Equal("[sound] incorrectAnswer", Swipe("left"));
		Assert.Equal(new Vector3(1, 2), Address("hero"));
	}

	[Fact]
	public void WaterSinksABoxButDrownsTheHero() {
		Start();
		Swipe("right");
		Program.Act("wait 0.1");
		// After a tenth of a second the sunk box and the water are both gone, and cell (4,2) holds
		// no unit.
		Assert.Null(GameObject.Find("box2"));
		Assert.Null(GameObject.Find("water1"));
		Assert.Null(Cell(4, 2).mainUnit);
		Assert.Equal(new Vector3(3, 2), Address("hero"));

		Start();
		Swipe("down");
		// From (2,1) the hero steps left into the water at (1,1). The game fails with the hero's
		// address unchanged, a playAgain object shown and that water kept.
		Assert.Contains("[sound] gameOver", Swipe("left"));
		Assert.Equal(App.State.GameFailed, App.app.state);
		Assert.Equal(new Vector3(2, 1), Address("hero"));
		Assert.NotNull(GameObject.Find("playAgain"));
		Assert.NotNull(GameObject.Find("water2"));
	}
}
