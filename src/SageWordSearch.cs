/*
 * Sets up a word search screen with one 600 by 800 board, two word labels above it and an 8 by 8
 * grid of tappable letter pieces. Rounds never complete, no answer value is accepted, and
 * LevelsCount reports 20.
 */
using UnityEngine;

public class SageWordSearch : Sage {
	 
	public override void CreateSageGameObjects(){
		base.CreateSageGameObjects();
		// The base creates an empty box list, and this adds a 600x800 board as its first entry.
		boxes.Add(SageGo.BoxForRound("box1", new Vector3(0, 0, 0), new Vector3(600, 800, 1)));
  	}
	
	public override bool LevelSuccessed(){
		return true;
	}

	public override bool IsRoundCompleted(){
		return false;
	}

	public override bool IsAnswerValue(string s) {
		return false;
	}

	public override int LevelsCount(){
		return 20;
	}
	
	/// <summary>
	/// Returns 2 at level 1 or below, and 50 otherwise.
	/// </summary>
	private static int GetMax(int level){
		if (level <= 1 ) return 2;
		return 50;
	}
	
	public override void CreateRoundPieces(int level) {
        // Moves the whole sage area up by 300.
        GameObject.Find(Sage.sageStuffGoName).transform.localPosition = new Vector3(0, 300, 0);
      
 		// The labels use slots 0 and 1 of a 1 by 2 layout, 600 by 100, in the answers area.
 		Piece label = Piece.CreateOnePatternAnswer(SageGo.LiveLevel.Round, Answer.ansersAreaGoName, 0, "tomato", 1, 2, 600, 100, 0f);
        label.SetAsLabel();
 		Go.SetColor(label.gameObject, App.app.sage.sageColors.answerPredefined);
        label = Piece.CreateOnePatternAnswer(SageGo.LiveLevel.Round, Answer.ansersAreaGoName, 1, "carrot", 1, 2, 600, 100, 0f);
        label.SetAsLabel();
 		Go.SetColor(label.gameObject, App.app.sage.sageColors.answerPredefined);
       
        int rows = 8;
        int columns = 8;
        // Places 64 pieces in the first box, each index i in an 8 by 8 layout over 600 by 600.
        // Touches only tap; they never drag or duplicate.
        for(int i=0;  i< rows*columns; i++){
            Piece p = Piece.CreateOnePatternAnswer(SageGo.LiveLevel.Round, boxes[0].name, i, "A", rows, columns, 600, 600, 0f);
            p.touchable.duplicateOnTouchDown = false;
            p.touchable.isDragable = false;
            p.touchable.isTapable = true;
        }
      	 
    }
}
