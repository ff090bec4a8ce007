using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the block puzzles read from the Tiled maps in Resources/levels and builds the chosen one.
/// </summary>
public class BlocksLevelBoss {
	/// <summary>
	/// Puzzles come in packs of 12; only the first pack is playable without the full version.
	/// </summary>
	public static int packSize = 12;
	public static int freePuzzlesCount = 12;

	public List<LevelMetadata> levelsMetadata;

	public BlocksLevelBoss() {
		levelsMetadata = new List<LevelMetadata>();
		for (int i = 0; i < BlocksSage.levelsCount; i++) {
			levelsMetadata.Add(BlocksLevelXmlReader.CheckLevelXml(LevelFileName(i)));
		}
	}

	/// <summary>
	/// Pack number, dash, place in the pack: level 0 is "1-1" and level 13 is "2-2". The names of
	/// the first pack start with "1", so those maps use the five-colour set.
	/// </summary>
	public static string LevelFileName(int level) {
		return (level / packSize + 1) + "-" + (level % packSize + 1);
	}

	/// <summary>
	/// The level wraps around the puzzle count, as the title pages do.
	/// </summary>
	public static bool CurrentPuzzleIsFree(int level) {
		return level % BlocksSage.levelsCount < freePuzzlesCount || InAppManager.FastCheckFullVersion();
	}

	/// <summary>
	/// Shows the pattern in previewBox and drops its hint blocks in buildingBox; howMuch ends as
	/// the blocks still to place.
	/// </summary>
	public void SetLevel(int level) {
		LevelMetadata ld = levelsMetadata[level % levelsMetadata.Count];
		BlocksSage.howMuch = ld.metablocks.Count;
		ld.FillGo("previewBox", true, level);
	}
}
