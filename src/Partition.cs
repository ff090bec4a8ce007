/*
 * A tile unit that sits on a cell border; TileLevel reads its horizontal or vertical dir to block
 * moves across that border.
 */
using UnityEngine;

public class Partition : Unit {
    public TileCell cellTop;
    public TileCell cellDown;
    public TileCell cellLeft;
    public TileCell cellRight;
    public Go.HorizontalVertical dir;
    
 

	void Start () {
	}
	
	void Update () {
	}
	public override void Validate ()
	{
 		base.Validate ();
    }	
}
