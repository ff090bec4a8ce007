/*
 * Snaps a component's local x and y down to multiples of size, keeping z; truncation goes toward
 * zero, so x=130 gives 120 and x=-130 gives -120.
 */
using UnityEngine;

public class Grider {
  public static float size = 60;

  public static Vector3 AlignedPosition(Component c){
    var pos=c.gameObject.transform.localPosition;
    var x=(int)((int)(pos.x/size)*size);
    var y=(int)((int)(pos.y/size)*size);
    return new Vector3(x,y,pos.z);
  }
}
