/*
 * Moves a hero through the maze by swipes. TouchUpdate acts only while App is in GameInProgress.
 * TryPush turns the swipe into a facing and a target cell, found by raycasting from the cell under
 * the hero, and drives one reusable Tweeny toward it. Touch-up and SwipBy destroy that tween,
 * which stops the move.
 */
using UnityEngine;

public class MazeDriverB : MonoBehaviour, ITouchReceiver
{
	public MazeGrid grid;
	public float oneCellSpeed = 0.006f;

	public bool naturalRotation;

	public MazeCell currentCell;
	public MazeCell previousCell;
	
	private Vector3 wantsToDir;
	private Tweeny tweeny;
	
	public bool ab;

	private MazeCell currentDestinationCell;
	
	public void TouchUpdate(Touchable touchable) {
		if(App.app.state != App.State.GameInProgress)
			return;
		TryPush(touchable);
	}

	public void SetNextCell(MazeCell next) {
		previousCell = currentCell;
		currentCell = next;
	}
	
	public void TryPush(Touchable touchable) {
		wantsToDir = touchable.swip.SwipDirNormalizedFromPrevious();
		Go.SetHeroRotation(this.gameObject, wantsToDir, naturalRotation);
		
		MazeGrid grid = App.app.sage.GetMazeGrid();
		
		MazeCell heroCell = grid.localPosToMazeCell(transform.localPosition);		
		MazeCell destinyCell = heroCell.RaycastCell(wantsToDir); // najwazniejsza wlasciwosc mazedrivera
				
		// The move is blocked when the axis of motion would not change. For example, swiping up
		// when the raycast returns a cell at the hero's own height means a wall is directly ahead.
		bool cannotMove = VectorUtil.IsVertical(wantsToDir) && transform.localPosition.y == destinyCell.cellPos().y;
		cannotMove |= VectorUtil.IsHorizontal(wantsToDir) && transform.localPosition.x == destinyCell.cellPos().x;

		if(cannotMove) {
			// Once destroyed, the tweeny null check lets the next push create a fresh tween.
			Destroy(tweeny);
			return;
		}
		
		// The hero is already exactly on the target cell, so there is nothing to do.
		if(destinyCell.cellPos() == transform.localPosition) {
			return;
		}
		
		Go.SetHeroRotation(this.gameObject, wantsToDir, naturalRotation);
		
		// fix stacks toward wall #ugliest-4move-code-trick-ever
		if(destinyCell.cellPos().x != transform.localPosition.x)
			if(destinyCell.cellPos().y != transform.localPosition.y)
				destinyCell = heroCell;		

		// Earlier, a target that differs from the hero on both x and y is swapped for the hero's
		// own cell, which pulls the hero back onto its row or column. The tween is created once
		// and then retargeted. The end point keeps the hero's current z.
		if(tweeny == null) {
			tweeny = Fxy.MoveInMaze(this.gameObject, destinyCell.cellPos(), null, oneCellSpeed);
		}
		Vector3 end = new Vector3(destinyCell.cellPos().x, destinyCell.cellPos().y, transform.position.z);
		tweeny.MoveAgainTo(end, oneCellSpeed);
		tweeny.appStatus = App.State.GameInProgress;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	internal void SetCell(MazeCell cell) {
		this.currentCell = cell;
	}
	
	public void OnTouchUp(Touchable touchable, Touchy touchy) {
		if(tweeny == null)
			return;
		Destroy(tweeny);		
	}
	
	public void OnTouchUp(Touchable touchable) {
		if(tweeny == null)
			return;
		Destroy(tweeny);		
	}
	
	public void SwipBy(Touchable touchable) {
		if(tweeny == null)
			return;
		Destroy(tweeny);
	}
}
