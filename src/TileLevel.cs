/*
 * A grid model of the tile puzzle. TileLevel keeps a 2D array of TileCell, each holding a main
 * unit and four edge flags that block leaving the cell in a direction. ReadScene rebuilds the grid
 * and files each Unit found in the scene by its local position. Partitions and stones only set
 * edge flags, and extra-time units are skipped. Positions map to addresses by removing the
 * half-step and dividing by the step, so address (2,3) sits at (160,224). The hero uses
 * HeroCanMoveBy and then MoveUnitTo to test and carry out a move, including a pushed box.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// One grid square. Its address is its (x,y) index, localPosition is its centre, and each
/// isPartition flag blocks leaving through that side.
/// </summary>
[System.Serializable]
public class TileCell{
    public bool isPartitionLeft;
    public bool isPartitionRight;
    public bool isPartitionUp;
    public bool isPartitionDown;
    public Unit mainUnit;
    public Vector3 address;
    public Vector3 localPosition;
    
    public TileCell(Vector3 address){
        this.address = address;
        // Cell centres use z 0.
        localPosition = TileLevel.GetLocalPosition(address, 0);
        
        mainUnit = null;

        isPartitionLeft = false;
        isPartitionRight = false;
        isPartitionUp = false;
        isPartitionDown = false;
  
    }


	/// <summary>
	/// Only the four unit directions are tested, so any other vector, such as a diagonal, is never
	/// blocked here.
	/// </summary>
	internal bool IsBlockingOut(Vector3 by){
		if (by == Vector3.left && isPartitionLeft ) return true;
        if (by == Vector3.right && isPartitionRight ) return true;
        if (by == Vector3.up && isPartitionUp ) return true;
        if (by == Vector3.down && isPartitionDown ) return true;
		return false;
	}

    internal void PartitionFull() {
        isPartitionDown = true;
        isPartitionUp = true;
        isPartitionLeft = true;
        isPartitionRight = true;
    }

    internal string Log()
    {
        return "address: "+address+ " isPartitionDown: "+isPartitionDown  
            +" isPartitionUp: "+ isPartitionUp
            +" isPartitionLeft: "+ isPartitionLeft
            +" isPartitionRight: "+ isPartitionRight;
    }

    /// <summary>
    /// Returns null when the neighbour lies outside the grid.
    /// </summary>
    internal TileCell GetNearBy(RiddlerSage s, Vector3 by) {

        return s.tileLevel.Cell(address+by);
    }


    internal bool HasMain(Unit.Type type) {
        // An empty cell matches no type.
        if (mainUnit == null ) return false;
        return mainUnit.type == type;
   
    }

    /// <summary>
    /// Destroys the main unit's object and empties the cell; a main unit must be present.
    /// </summary>
    internal void Kill() {
        Go.DestroyGameObject(mainUnit.gameObject);
        mainUnit = null;
    }
}

/// <summary>
/// maxX and maxY hold the highest valid index, one less than the sizes passed in.
/// </summary>
public class TileLevel {
    private TileCell[,] cells;
    public int maxX;
    public int maxY;

    public TileLevel(int maxX, int maxY){
        this.maxX = maxX-1;
        this.maxY = maxY-1;
    }

    /// <summary>
    /// Replaces every cell with a fresh empty one, dropping all units and edge flags; the array
    /// does not exist before the first call.
    /// </summary>
    public void Clear() {
        cells = null;
        cells = new TileCell[maxX+1, maxY+1];

        for(int i=0; i<=maxX; i++){
		    for(int j=0; j<=maxY; j++){
                cells[i, j] = new TileCell(new Vector3(i, j));
            }
        }
    }

    /// <summary>
    /// Clear runs first, so flags from an earlier read are dropped and the array exists before
    /// units are filed.
    /// </summary>
    public void ReadScene(){
        Clear();
        Unit[] units = UnityEngine.Object.FindObjectsOfType(typeof(Unit)) as Unit[] ;

        foreach (Unit unit in units){
            AddUnit(unit);
        }
    }

	private void AddUnit(Unit unit){
        // unit.cell is set even when SetMainUnit then skips the unit because of its type.
        TileCell cell = GetCell(unit.transform.localPosition);
        unit.cell = cell ;
        SetMainUnit(cell, unit);
    }

    /// <summary>
    /// Keeps the object's own z, so moving it does not change its depth.
    /// </summary>
    internal static Vector3 GetLocalPosition(TileCell newCell, GameObject gameObject) {
        return GetLocalPosition(newCell.address, gameObject.transform.localPosition.z);
    }

    /// <summary>
    /// Address (2,3) gives (2*64+32, 3*64+32) = (160,224).
    /// </summary>
    public static Vector3 GetLocalPosition(Vector3 address, float z) {
        return new Vector3(
            address.x*RiddlerSage.step + RiddlerSage.halfStep
            , address.y*RiddlerSage.step + RiddlerSage.halfStep
            , z);
    }

     public static Vector3 GetLocalPosition(Unit unit) {
        return GetLocalPosition(unit.cell.address, unit.transform.localPosition.z);
     }

     /// <summary>
     /// ExtraTime units are never recorded in a cell. A Partition or a Stone only seals edges and
     /// does not become the main unit.
     /// </summary>
     public void SetMainUnit(TileCell cell, Unit unit){
        if (unit.type == Unit.Type.ExtraTime){
        	return;
        }
        if (unit.type == Unit.Type.Partition){
            SetPartition(cell, unit as Partition);
            return;
        }
        
        if (unit.type == Unit.Type.Stone){
            SetStone(cell);
            return;
        }
        
        // Any other type replaces whatever unit the cell held.
        cell.mainUnit = unit;
    }

    /// <summary>
    /// A partition sits on a cell border, so offsets of half a step reach the two cells it
    /// separates and flag each side. A side outside the grid is skipped.
    /// </summary>
    private void SetPartition(TileCell cell, Partition partition){
        // Example: a horizontal partition at y = 64 reaches y = 96, which is row 1 and gets its
        // down flag, and y = 32, which is row 0 and gets its up flag.
        if ( partition.dir == Go.HorizontalVertical.Horizontal){
            TileCell cellTop = GetCell(partition.transform.localPosition+new Vector3(0, RiddlerSage.halfStep, 0));
            if (cellTop != null) cellTop.isPartitionDown = true;
            TileCell cellDown = GetCell(partition.transform.localPosition+new Vector3(0, -RiddlerSage.halfStep, 0));
            if (cellDown != null) cellDown.isPartitionUp = true;
        }else{
            TileCell cellLeft = GetCell(partition.transform.localPosition+new Vector3(-RiddlerSage.halfStep, 0, 0));
            if (cellLeft != null) cellLeft.isPartitionRight = true;
            TileCell cellRight = GetCell(partition.transform.localPosition+new Vector3(RiddlerSage.halfStep, 0, 0));
            if (cellRight != null) cellRight.isPartitionLeft = true;
        }

     
    }

    /// <summary>
    /// A stone seals its own cell on all sides and the facing side of each neighbour, so the left
    /// neighbour gets isPartitionRight. Moves into and out of the cell are both blocked.
    /// </summary>
    private void SetStone(TileCell cell) {
        cell.PartitionFull();


        TileCell neibour;
        neibour = Cell(cell.address + Vector3.left);
        if (neibour != null) neibour.isPartitionRight = true;
        neibour = Cell(cell.address + Vector3.right);
        if (neibour != null) neibour.isPartitionLeft = true;
        neibour = Cell(cell.address + Vector3.up);
        if (neibour != null) neibour.isPartitionDown = true;
        neibour = Cell(cell.address + Vector3.down);
        if (neibour != null) neibour.isPartitionUp = true;
    }


    /// <summary>
    /// The address is truncated to int after the bounds check, so (1.5, 0.5) reads cell (1,0).
    /// Anything below 0 or above maxX or maxY gives null.
    /// </summary>
    public TileCell Cell(Vector3 address){
        if (IsOutOfBounds(address)) return null;
        return cells[(int)address.x, (int)address.y];
    }

    public TileCell GetCell(Vector3 position) {
        return Cell(GetAddress(position));
    }

    /// <summary>
    /// Position (160,224) gives (2,3); positions between centres give fractions that Cell later
    /// truncates.
    /// </summary>
    public static Vector2 GetAddress(Vector3 v){
        return new Vector2( (v.x-RiddlerSage.halfStep)/RiddlerSage.step, (v.y-RiddlerSage.halfStep)/RiddlerSage.step );
    }

   /// <summary>
   /// Returns null when the address is outside the grid or the cell is empty.
   /// </summary>
   public Unit MainUnit(Vector2 address){
       TileCell cell = Cell(address);
       if (cell == null) return null;
       return cell.mainUnit;
    }

    /// <summary>
    /// A way is open when the source cell's edge in that direction is not flagged and the target is
    /// inside the grid; the target's contents are not checked here.
    /// </summary>
    internal bool isOpenWay(TileCell from, Vector3 by) {
     	Vector3 destinationAddress = from.address + by;
		if (from.IsBlockingOut(by)) return false;
    	if (IsOutOfBounds(destinationAddress)) return false;
    	return true;
		
     
    }

	/// <summary>
	/// Sets the unit's cell and the target's main unit, then moves the object to the target's
	/// centre at its own z, passing 0.1 to Fxy.MoveTo.
	/// </summary>
	public static void MoveUnitTo(Unit u, TileCell dest){
 		u.cell = dest;
 		dest.mainUnit = u;
 		Fxy.MoveTo(u.gameObject, GetLocalPosition(dest, u.gameObject), 0.1f);
 	}

	/// <summary>
	/// A box in the target can be pushed only if its cell is open in the same direction and the
	/// cell beyond has no box. For example, moving right from (1,1) onto a box at (2,1) needs (2,1)
	/// open to the right and (3,1) free of boxes.
	/// </summary>
	internal bool HeroCanMoveBy(TileCell fromCell, Vector3 by) {
        Vector3 destinationAddress = fromCell.address + by;
        if (!isOpenWay(fromCell, by)) return false;

        TileCell destinationCell = Cell(destinationAddress);
        if ( destinationCell.HasMain(Unit.Type.Box) ) {
            //box second way
            if (!isOpenWay(destinationCell, by)) return false;
            //box second cell
            TileCell nextDestinationCell = Cell(destinationCell.address+by);
            if (nextDestinationCell.HasMain(Unit.Type.Box) ) return false;
            return true;
        }
        return true;
 
  	}

    /// <summary>
    /// Works on fractional addresses too, so 63.5 counts as out of bounds when maxX is 63.
    /// </summary>
    private bool IsOutOfBounds(Vector3 newAddress){
    	if (newAddress.x < 0 || newAddress.x > maxX || newAddress.y < 0 || newAddress.y > maxY ) return true ;
    	return false;
 	}
}
