/*
 * Runs the tile puzzle scene. Awake builds a 64 by 64 TileLevel from the units already in the
 * scene and starts a countdown timer. OnLevelWasLoaded binds the shared App to this sage after a
 * scene load. A negative bonus, the timer's "timeOver" action and reaching the exit each play the
 * game-over sound, mark the game failed and reload the current scene.
 */
using UnityEngine;

public class RiddlerSage : Sage {

 	public RiddlerSkin skin;
	/// <summary>
	/// Tile size in local units; cell centres lie half a step in from the cell edges.
	/// </summary>
	public static float step = 64f;
	public static float halfStep = 32f;
	public TileLevel tileLevel;
	public bool ended;

	public void Awake(){
        // Cells span addresses 0 to 63 on each axis.
        tileLevel = new TileLevel(64, 64);
        tileLevel.ReadScene();
        App.app.state = App.State.GameInProgress;
        App.app.timer.tickingMode = Counter.TickingMode.DecreasingByTime;
        ended = false;
    }


	public override void OnNegativeBonusEnter(Bonus b){
 		RiddlerNewGame();
    }


	public void Update () {
      
	}
	
	public void OnLevelWasLoaded(int level) {
        App.app = (App)GameObject.Find("app").GetComponent(typeof(App)) ;
        App.app.sage = this;
        App.app.state = App.State.GameInProgress;
        App.app.timer.tickingMode = Counter.TickingMode.DecreasingByTime;
        App.app.points.Restart();
    }	
	public override void OnTimerElapsed(Counter c){
		if ("timeOver".Equals(c.actionOnElapsed) ) RiddlerNewGame();
	}

	private void RiddlerNewGame(){
		App.app.audio.PlayOneShot(App.app.sage.sageSkin.sounds.gameOver);
 		App.app.state = App.State.GameFailed;
	    Application.LoadLevel(Application.loadedLevelName);
 	}
	
	public override int LevelsCount(){
		return 20000;
	}
	
	public override bool LevelSuccessed(){
		return true;
	}


	public override void AfterBonusCollected(Bonus b){
		Unit unit = b.GetComponent(typeof(Unit)) as Unit;
		// Only an Exit marks the round as ended, and the scene reloads right after, just as on
		// failure.
		if (unit .type == Unit.Type.Exit ){
			ended = true;
			RiddlerNewGame();
		}
 
 	}

	public override bool IsRoundCompleted(){
 		return ended;
 	}



	
	public override void CreateSageGameObjects(){
	}

	public override void CreateRoundPieces(int level) {
	}

}
