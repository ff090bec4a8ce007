/*
 * The hero of the tile puzzle, moving one cell per swipe. SwipBy asks the sage's TileLevel whether
 * the move is allowed and pushes a box ahead when one is in the way. It ends the game on water;
 * otherwise it moves the hero and plays a sound chosen during the move. On start, the main camera
 * becomes a child of the hero and is centred on it so it follows.
 */
using UnityEngine;

public class RiddlerHero : Unit,  ITouchReceiver {
	public Unit unit;
	public RiddlerSage sage;
	
	public AudioClip nextClip;
	
	public void TouchUpdate(Touchable touchable) {
    }
	public void OnTouchUp(Touchable touchable) {
		Debug.Log("try tap hero");
    }
	public void SwipBy(Touchable touchable) {
		Vector3 dir = touchable.swip.SwipDirNormalizedFromBegin();
        if (!sage.tileLevel.HeroCanMoveBy(unit.cell, dir)){
            App.app.audio.PlayOneShot(App.app.ralvono.sounds.incorrectAnswer);
            return;
        }
        // The click sound is the default; MoveBox may swap in the box-into-water sound before it
        // plays.
        nextClip = App.app.ralvono.sounds.click;
        TileCell neibour = unit.cell.GetNearBy(sage, dir);
        if ( neibour.HasMain(Unit.Type.Box) ) MoveBox(neibour, dir);
        if ( neibour.HasMain(Unit.Type.Water) ) {
        	sage.GameOver();
			return;
		}

        TileLevel.MoveUnitTo(unit, neibour);
        App.app.audio.PlayOneShot(nextClip);
	}

 	private void MoveBox(TileCell destinationCell, Vector3 by){
 		TileCell nextNeibour = destinationCell.GetNearBy(sage, by);
 		// A box pushed onto water destroys both the water and the box, so the hero then steps onto
 		// the emptied cell.
 		if ( nextNeibour.HasMain(Unit.Type.Water) ) {
 			nextClip = sage.skin.sounds.boxToWater;
 			nextNeibour.Kill();
 			destinationCell.Kill();
 			return;
 		}

        // Otherwise the box moves one more cell in the same direction. HeroCanMoveBy has already
        // checked that this way is open and that the far cell holds no box.
        TileLevel.MoveUnitTo(destinationCell.mainUnit, nextNeibour);
	}


	void Start () {
		Camera.main.transform.parent = transform;
		Camera.main.transform.localPosition = new Vector3(0,0, Camera.main.transform.localPosition.z);
	}
	
	void Awake () {
		sage = GameObject.Find("appSage").GetComponent(typeof(RiddlerSage)) as RiddlerSage;
	}
	
	void Update () {
	}
	
	public override void Validate ()
	{
		base.Validate ();
		// Points unit at the hero itself and looks up the sage on the "appSage" object, as Awake
		// does.
		unit = this;
        sage = GameObject.Find("appSage").GetComponent(typeof(RiddlerSage)) as RiddlerSage;
	}
}
