/*
 * Plays the blocks scene through the test host: each test starts it with the full-version
 * preference on or off, drives it by text commands or raw mouse frames, and checks puzzles,
 * points, states, ads and screens. Block lists come from the active hierarchy under a named box,
 * and palette and paint controls are found by name, so the tests tie a pattern's colour and kind
 * to the control that makes it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BlocksTests {

	/// <summary>
	/// Blocks on the active object named box and its active descendants, depth first; Find gives
	/// null when no active object has that name, and the call then throws.
	/// </summary>
	static Block[] Blocks(string box) {
		return GameObject.Find(box).GetComponentsInChildren<Block>();
	}

	/// <summary>
	/// The preference is written before the scene starts and the ad flag cleared after it, so
	/// neither an earlier test's value nor one raised during start-up reaches the checks; the cast
	/// throws if the scene's sage is not a BlocksSage.
	/// </summary>
	static BlocksSage Start(bool fullVersion) {
		Preferences.SetBool(InAppManager.FULL_VERSION, fullVersion);
		Scenes.Start("blocks");
		AdsTool.interstitialShowed = false;
		return (BlocksSage)App.app.sage;
	}

	/// <summary>
	/// red gives paintRed, blueSky gives paintBlueSky.
	/// </summary>
	static string Paint(Block.BlockColor c) {
		string s = c.ToString();
		return "paint" + char.ToUpper(s[0]) + s.Substring(1);
	}

	[Fact]
	public void PlaysAFreePuzzleByDraggingPaletteBlocksOntoItsPattern() {
		Start(false);
		Program.Act("tap startCurrentLevel0");
		// Level 0 has two patterns still to do, and its hint already stands alone in the building
		// box.
		Block[] open = Blocks("previewBox").Where(b => b.previewToDo).ToArray();
		Assert.Equal(2, open.Length);
		Assert.Equal(2, BlocksSage.howMuch);
		Assert.True(Blocks("buildingBox").Single().isHint);
		Program.Act("drag toolBlock1 " + open[0].name); // red h1 onto the red h3: thrown out
		Program.Act("wait 1");
		// After the throw-out settles the building box still holds only the hint, and no points
		// were given.
		Assert.Single(Blocks("buildingBox"));
		Assert.Equal(0, App.app.points.value);
		foreach (Block p in open) {
			// Each pattern is made by choosing its colour, then dragging the palette block
			// numbered by its kind's value plus one onto it; it stops being to-do at once.
			Program.Act("tap " + Paint(p.color));
			Program.Act("drag toolBlock" + ((int)p.kind + 1) + " " + p.name);
			Assert.False(p.previewToDo);
		}
		Program.Act("wait 3");
		// Two correct drops give 20, ten each as the ad test also shows; the level plays its
		// effect state before level 1 starts.
		Assert.Equal(20, App.app.points.value);
		Assert.Equal(App.State.GameFxTransition, App.app.state);
		Program.Act("wait 15");
		Assert.Equal(1, App.app.sage.currentLevel);
		Assert.Equal(App.State.GameInProgress, App.app.state);
	}

	[Fact]
	public void AfterTheLastFreePuzzleTheNextOneStartsOnlyWithTheFullVersion() {
		// Runs once without and once with the full version, each pass starting the scene again
		// with its own preference.
		for (int full = 0; full < 2; full++) {
			Start(full == 1);
			Program.Act("tap nextPuzzle");
			Program.Act("tap nextPuzzle");
			Program.Act("tap startCurrentLevel3");
			foreach (Block p in Blocks("previewBox").Where(b => b.previewToDo).ToList()) {
				Program.Act("tap " + Paint(p.color));
				Program.Act("drag toolBlock" + ((int)p.kind + 1) + " " + p.name);
			}
			Program.Act("wait 20");
			// Without the full version, finishing leads to the shop screen and play stops; with
			// it, the next puzzle starts.
			Assert.Equal(full == 1 ? OneScreen.screenPlay : OneScreen.screenShopName, OneScreen.os.screenName);
			Assert.Equal(full == 1, App.app.state == App.State.GameInProgress);
		}
		// Leaves the preference off for whatever runs next.
		Preferences.SetBool(InAppManager.FULL_VERSION, false);
	}

	[Fact]
	public void LevelFilesGiveBlocksWithHintsOnRowOne() {
		// The three cases fit twelve puzzles a pack: 13 = 12 + 1 gives 2-2 and 35 = 24 + 11 gives
		// 3-12.
		Assert.Equal("1-1", BlocksLevelBoss.LevelFileName(0));
		Assert.Equal("2-2", BlocksLevelBoss.LevelFileName(13));
		Assert.Equal("3-12", BlocksLevelBoss.LevelFileName(35));
		// 1-1: tiles 12 (red h3) and 8 (green h2) on row 2, tile 2 (black h2) on row 1.
		var first = BlocksLevelXmlReader.CheckLevelXml("1-1").metablocks.Select(m => (m.color, m.kind, m.isHint, m.localPosition));
		// Compared in file order as colour, kind, hint flag and local position; the hint sits 16
		// lower than the other two.
		Assert.Equal(new[] {
			(Block.BlockColor.red, Block.Kind.h3, false, new Vector3(-16, -96, 0)),
			(Block.BlockColor.green, Block.Kind.h2, false, new Vector3(24, -96, 0)),
			(Block.BlockColor.black, Block.Kind.h2, true, new Vector3(-24, -112, 0)) }, first);
		// Out of pack 1, tiles 7 to 9 are blueSky (2-4: 9 is a blueSky h3, 7 a blueSky h1).
		var fourth = BlocksLevelXmlReader.CheckLevelXml("2-4").metablocks;
		Assert.Equal((Block.BlockColor.blueSky, Block.Kind.h3), (fourth[0].color, fourth[0].kind));
		Assert.Equal((Block.BlockColor.blueSky, Block.Kind.h1), (fourth[1].color, fourth[1].kind));
	}

	[Fact]
	public void DropsMatchAnOpenPatternWithinSixteenAndTheFifthShowsAnAdWithoutFullVersion() {
		for (int full = 0; full < 2; full++) {
			BlocksSage sage = Start(full == 1);
			Program.Act("tap startCurrentLevel0");
			Block[] open = Blocks("previewBox").Where(b => b.previewToDo).ToArray();
			Block hint = Blocks("previewBox").Single(b => b.isHint);
			Block d = Object.Instantiate(sage.skin.droppedBlockPrefab).GetComponent<Block>();
			d.transform.parent = GameObject.Find("buildingBox").transform;
			d.transform.localPosition = open[0].transform.localPosition * 2 + new Vector3(9.6f, 12.8f, 0); // 16 away
			// 9.6 and 12.8 are 3 and 4 times 3.2, so the offset is exactly 16 long, and at 16 no
			// pattern is matched.
			Assert.Null(BlocksSage.GetPatternToDo(d));
			// Taking 0.1 off x leaves √(9.5² + 12.8²) ≈ 15.94, within reach, so open[0] is found.
			d.transform.localPosition -= new Vector3(0.1f, 0, 0);
			Assert.Same(open[0], BlocksSage.GetPatternToDo(d));
			d.transform.localPosition = hint.transform.localPosition * 2;
			// The hint is not returned even at its own doubled position.
			Assert.Null(BlocksSage.GetPatternToDo(d));

			// With the count at 3, the first correct drop below shows no ad and the second shows
			// one only without the full version.
			sage.correctCountForInterstatialAds = 3;
			float time = App.app.timer.value;
			sage.OnCorrectDrop(d, open[0]);
			Assert.Null(BlocksSage.GetPatternToDo(d));
			Assert.False(AdsTool.interstitialShowed);
			Program.Act("wait 2");
			Assert.Equal(10, App.app.points.value);
			// Only 2 seconds pass, yet the timer ends over 55 above its value before the drop, so
			// a correct drop raises it.
			Assert.True(App.app.timer.value > time + 55);
			sage.OnCorrectDrop(d, open[1]);
			Assert.Equal(full == 0, AdsTool.interstitialShowed);
			// That drop fills the last of the two open patterns, so the level goes into its effect
			// state.
			Assert.Equal(App.State.GameFxTransition, App.app.state);
		}
	}

	[Fact]
	public void DraggingACopyLocksAndDimsThePaletteUntilItIsDropped() {
		Start(false);
		Program.Act("tap startCurrentLevel0");
		Program.Act("tap paintBlue");
		Vector3 from = GameObject.Find("toolBlock2").transform.position;
		Vector3 at = Camera.main.WorldToScreenPoint(from);
		// Press on the blue h2 palette block in one frame and move in the next, so the press and
		// the move are seen apart and a copy starts dragging.
		EngineHost.SetMouse(at, true);
		EngineHost.Frame(Program.FrameTime);
		EngineHost.SetMouse(at + new Vector3(50, 80, 0), true);
		EngineHost.Frame(Program.FrameTime);
		Block copy = Blocks("buildingBox").Single(b => b.state == Block.State.dragging);
		Assert.Equal((Block.BlockColor.blue, Block.Kind.h2), (copy.color, copy.kind));
		// Only x and y are compared: the copy is 50 across and 140 up from the palette block after
		// a pointer move of 50 and 80 pixels.
		Assert.Equal(from + new Vector3(50, 140, 0), new Vector3(copy.transform.position.x, copy.transform.position.y, 0));
		// While dragging, every palette block loses its collider and fades to alpha 0.3 (to 3
		// places), and the paint controls are locked too.
		Assert.All(Blocks("toolBox"), b => Assert.False(b.GetComponent<Collider2D>().enabled));
		Assert.All(Blocks("toolBox"), b => Assert.Equal(0.3f, b.GetComponent<SpriteRenderer>().color.a, 3));
		Assert.False(GameObject.Find("paintRed").GetComponent<Collider2D>().enabled);
		EngineHost.SetMouse(at + new Vector3(50, 80, 0), false);
		Program.Run(0.5f);
		// Releasing and running half a second restores colliders and full alpha.
		Assert.All(Blocks("toolBox"), b => Assert.True(b.GetComponent<Collider2D>().enabled && b.GetComponent<SpriteRenderer>().color.a == 1));
		Assert.True(GameObject.Find("paintRed").GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void TitlePagesWrapAndALockedPuzzleOpensTheShop() {
		BlocksSage sage = Start(false);
		Program.Act("tap priorPuzzle");
		// Stepping back from the first puzzle wraps to the last, index 35.
		Assert.Equal(35, sage.currentLevel);
		for (int i = 0; i < 4; i++) {
			// All four previews on that page are locked, each with the translated full-version
			// label and six blocks.
			Assert.Equal(Localizator.translate("#fullVersion"), GameObject.Find("preview" + i + "Label").GetComponent<TextMesh>().text);
			Assert.Equal(6, Blocks("preview" + i + "Blocks").Length);
		}
		Program.Act("tap startCurrentLevel1");
		// A locked puzzle opens the shop without starting play, and escape goes back to the title
		// screen.
		Assert.Equal(OneScreen.screenShopName, OneScreen.os.screenName);
		Assert.NotEqual(App.State.GameInProgress, App.app.state);
		Program.Act("key escape");
		Assert.Equal(App.screenTitleName, OneScreen.os.screenName);
		Program.Act("tap nextPuzzle");
		Assert.Equal("", GameObject.Find("preview3Label").GetComponent<TextMesh>().text);
		// Stepping forward wraps to the first page: the fourth label is empty and the first
		// preview holds 3 blocks, as many as puzzle 1-1 has.
		Assert.Equal(3, Blocks("preview0Blocks").Length);
	}
}
