/*
 * Populates maze cells with a computed number of actors when a level starts. HowMuch turns the
 * howMuch keyword and the current level ordinal into a count, capped by maxInstances. GetCell
 * picks a cell by InitCellWay and removes it from grid.freeCells, so later picks by any starter
 * skip it. An actor is either created fresh or taken from the emitter and positioned on the cell.
 * Actors with FxStart are hidden and given staggered start times through the static pluskTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GridStarter : Starter {

	public InitCellWay initCellWay;
	public string howMuch;
	public int maxInstances;
	public GameObject actor;

	public Emitter emitter;

	public bool shullfeEmitter;

	/// <summary>
	/// Static, so it is shared by every GridStarter. Each FxStart actor adds 0.2, so starting from
	/// 0 three actors get 0.2, 0.4 and 0.6.
	/// </summary>
	public static float pluskTime;

	public override  IList<GameObject> PrelevelSprites() {		
		// Only an empty name falls back to the base empty list; a null name still goes through the
		// loop.
		if (prelevelParentName == string.Empty)
			return base.PrelevelSprites();

		List<GameObject> goPrelevels = new List<GameObject>();
		for (int i = 0, howMany = HowMuch() ; i < howMany; ++i) {
			GameObject go = Fxy.AddToArena(SageGo.LiveLevel.Round, actor, actor.name, Vector3.zero, prelevelParentName);
			goPrelevels.Add(go);
		}
		return goPrelevels;
	}

	public override void OnLevelStarted(MazeGrid grid) {
		int howMany = HowMuch();
		
		// One sprite is chosen per call, so every emitted actor in this level start shows the same
		// sprite.
		Sprite lastUsed = null;
		if(emitter != null) {
			emitter.ensureReloadSprites();
			if(shullfeEmitter)
				lastUsed = emitter.sprites.Random();
			else
				lastUsed = emitter.sprites.lastUsed;
		}

		for (int i = 0; i < howMany; ++i) {
			MazeCell cell = GetCell(grid, initCellWay);
			// When no cell is available, placement stops early and fewer than howMany actors are
			// added.
			if (cell == null)
				return;
			AddActorToCell(cell, i, lastUsed);			
		}
	}
	
	public static MazeCell GetCell(MazeGrid grid, InitCellWay way) {
		MazeCell cell = null;
		// The enum values are distinct, so at most one branch assigns. An unmatched way leaves the
		// cell null.
		if (way == InitCellWay.randomDeadCell)	cell = grid.RandomCell(true);
		if (way == InitCellWay.random)			cell = grid.RandomCell(false);
		if (way == InitCellWay.farest)			cell = grid.FarestFreeCell();
		if (way == InitCellWay.nearest)			cell = grid.NearestFreeCell();

		// Removing the cell is what stops two actors from landing on the same free cell.
		if (cell != null) {
			// oh, shit, this cell is no longer free!
			grid.freeCells.Remove(cell); 
		}
		
		return cell;
	}
	
	void AddActorToCell(MazeCell cell, int i, Sprite sprite) {
		GameObject actorGo = null;		
		if(emitter == null)		
			actorGo = Fxy.ThrowInRoundSageGo("actors", actor, cell.cellPos());
		else {
			actorGo = emitter.GetOne().gameObject;
			if(sprite) {
				actorGo.GetComponent<SpriteRenderer>().sprite = sprite;				
			}		
			Go.SetParentAtZero(actorGo, emitter.parentName);
			Go.SetLocalXY(actorGo, cell.cellPos().x, cell.cellPos().y);
		}
		
		{
			FxStart fxStart = actorGo.GetComponent<FxStart>();
			if(fxStart) {
				Go.SetVisible(actorGo, false);
				pluskTime += .2f;
				fxStart.time = pluskTime;
			}
		}
	}

	public int HowMuch() {
		// An unmatched keyword leaves 9999999, so maxInstances decides the count. For example,
		// "+2" at level ordinal 3 gives 5, and a maxInstances of 4 caps it to 4. With maxInstances
		// 0 the count is not capped.
		int howMuch = 9999999;

		if ("levelOrd".Equals(this.howMuch)) howMuch = App.app.sage.LevelOrd();
		if ("levelOrdMinus1".Equals(this.howMuch)) howMuch = App.app.sage.LevelOrd() -1;
		if ("onePlusLevel".Equals(this.howMuch)) howMuch = App.app.sage.LevelOrd() +1;
		if ("+1".Equals(this.howMuch)) howMuch = App.app.sage.LevelOrd() +1;
		if ("+2".Equals(this.howMuch)) howMuch = App.app.sage.LevelOrd() +2;

		if("maze2Bombs".Equals(this.howMuch)) {
			// Two bombs, or three once the level ordinal passes 4.
			howMuch = 2;
			if(App.app.sage.LevelOrd() > 4) howMuch = 3;
		}
		
		if(maxInstances > 0 && maxInstances < howMuch)
			howMuch = maxInstances;
		return howMuch;
	}

	void Start () {
		
	}

	void Update () {
		
	}

	public enum InitCellWay {
		random,
		nearest,
		farest,
		randomDeadCell
	}
}
