// The Blocks scene: a pattern of coloured blocks to rebuild from palette blocks dragged onto the board.
using System;
using UnityEngine;

public static partial class Scenes {

	static void BuildBlocks() {
		BlocksSage sage = BuildApp<BlocksSage>();
		BlocksSageSkin skin = sage.skin = new BlocksSageSkin {
			correctConfetti = Sprite("confettiStar"), correctConfetti2 = Sprite("confettiHeart"), correctConfetti3 = Sprite("confettiDot"),
			correctSound = Clip("correct"), incorrectSound = Clip("incorrect")
		};
		foreach (Block.BlockColor c in Enum.GetValues(typeof(Block.BlockColor))) {
			for (int n = 1; c != Block.BlockColor.none && n <= 3; n++) {
				typeof(BlocksSageSkin).GetField(c.ToString() + n).SetValue(skin, Sprite(c.ToString() + n));
			}
		}
		// The palette blocks copy the tool prefab on touch; the copy follows the finger (dragRestrict).
		skin.toolBlockPrefab = MakeBlock(Prefab("toolBlock"), Block.State.palette);
		skin.toolBlockPrefab.GetComponent<Touchable>().isDragable = skin.toolBlockPrefab.GetComponent<Touchable>().dragRestrict = true;
		skin.toolBlockPrefab.AddComponent<Rigidbody2D>();
		skin.droppedBlockPrefab = MakeBlock(Prefab("droppedBlock"), Block.State.dropped);
		GameObject preview = Prefab("previewBlock");
		preview.AddComponent<Block>().state = Block.State.preview;
		preview.AddComponent<SpriteRenderer>();
		MakeEmitter("PreviewBlockEmitter", GameObject.Find("emitters"), preview, "previewBox");

		// The title pages through the puzzles, four at a time; tapping a preview starts it. Title and
		// play stay active (dontDisable): the title previews and the board are rebuilt from either.
		GameObject title = GameObject.Find("screenTitle");
		title.GetComponent<OneScreen>().dontDisable = true;
		GameObject.Find("screenPlay").GetComponent<OneScreen>().dontDisable = true;
		Button("priorPuzzle", title, "priorPuzzle", -560, 180, "<");
		Button("nextPuzzle", title, "nextPuzzle", 560, 180, ">");
		for (int i = 0; i < 4; i++) {
			Touchable start = Button("startCurrentLevel" + i, title, "startCurrentLevel", -375 + 250 * i, 180);
			start.tapEventV1 = i.ToString();
			start.GetComponent<BoxCollider2D>().size = new Vector2(200, 160);
			Make("preview" + i + "Blocks", start.gameObject, 0, 80);
			Text(Make("preview" + i + "Label", start.gameObject, 0, -60), "");
		}

		// The board. The pattern lies over it at twice its scale, 60 lower: a dragged block rides 60
		// above the finger, so a block dragged onto a pattern block lands on its place (doubled
		// local position in buildingBox).
		GameObject work = GameObject.Find("workArea");
		Make("buildingBox", work, 0, 150);
		Make("previewBox", work, 0, 90).transform.localScale = new Vector3(2, 2, 1);
		GameObject toolBox = Make("toolBox", work, -60, -300);
		float[] xs = { -100, -20, 100 };
		for (int k = 0; k < 3; k++) {
			Block block = MakeBlock(Make("toolBlock" + (k + 1), toolBox, xs[k], 0), Block.State.palette).GetComponent<Block>();
			block.kind = (Block.Kind)k;
			block.color = Block.BlockColor.red;
			block.transform.localScale = new Vector3(32, 32, 1);
			block.GetComponent<SpriteRenderer>().sprite = new[] { skin.red1, skin.red2, skin.red3 }[k];
			block.GetComponent<BoxCollider2D>().size = MetaBlock.GetBlockCollider2DSize(block.kind);
			Touchable t = block.GetComponent<Touchable>();
			t.duplicateOnTouchDown = t.dragRestrict = true;
			t.onTouchDownDuplicatePrefab = skin.toolBlockPrefab;
		}
		GameObject paints = Make("paintsPalette", GameObject.Find("screenPlay"), 0, -370);
		string[] names = { "Red", "Pink", "Orange", "Yellow", "GreenLight", "Green", "BlueSky", "Blue", "Violet", "BrownLight", "Brown", "Black" };
		for (int i = 0; i < names.Length; i++) {
			Touchable paint = Button("paint" + names[i], paints, "changePaint", -330 + 60 * i, 0);
			paint.GetComponent<BoxCollider2D>().size = new Vector2(50, 50);
			Sprited(paint.gameObject, "paint" + names[i]);
			paint.gameObject.AddComponent<PaintChooser>();
		}
		FinishApp(sage);
	}

	/// <summary>Makes a block: Block, SageGo, Touchable, a unit BoxCollider2D and a blank sprite.</summary>
	static GameObject MakeBlock(GameObject go, Block.State state) {
		go.AddComponent<Block>().state = state;
		go.AddComponent<SageGo>();
		go.AddComponent<Touchable>().tapEvent = "";
		Box2D(go, 1, 1);
		go.AddComponent<SpriteRenderer>();
		return go;
	}
}
