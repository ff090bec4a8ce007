/*
 * Picks the target for a Touchy press. It follows Swip's lookup but filters candidates with
 * CanConsume, which decides from the touchable's settings and how far the press has travelled
 * whether it should take the touch now. GetNearestTouchable checks a 2D collider under the press's
 * begin point first. It then falls back to hugeTapRange touchables and 3D raycast hits, choosing
 * the one nearest the ray origin.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchTool{
    /// <summary>
    /// Rules are checked in order. A fast-tap touchable takes a fresh touch-down and clears the
    /// global Toucher.touchDown flag, so only the first check gets it, even during candidate
    /// scanning. A tappable touchable waits for release. Travel beyond a positive maxSwipMagnitude
    /// accepts, and travel below a positive minUpdateDistance refuses; for example, with a minimum
    /// of 10, a distance of 6 is refused.
    /// </summary>
    public static bool CanConsume(Touchy touchy, Touchable touchable) {
        if(!touchable.enabled) {
            return false;
        }
        if(touchable.isFastTap && Toucher.touchDown) {
            Toucher.touchDown = false;
            return true;
        }
        if(touchable.isTapable && touchy.isDown) {
            return false;
        }

        float swipDistance = VectorUtil.xyFastDistance(touchy.lastPosition, touchy.beginPosition);
        if(touchable.maxSwipMagnitude > 0 && swipDistance > touchable.maxSwipMagnitude) {
            return true;
        }
        if(touchable.minUpdateDistance > 0 && swipDistance < touchable.minUpdateDistance) {
            return false;
        }

        return true;
    }

    public static Touchable GetNearestTouchable(Touchy touchy) {
       
       Touchable found = null;
       // Touchy stores raw screen input positions, so the begin point is converted to world space
       // before the overlap test.
       Vector3 p = Camera.main.ScreenToWorldPoint(touchy.beginPosition);
       Collider2D collider2D = Physics2D.OverlapPoint(p);
       if(collider2D) {
           found = collider2D.GetComponent<Touchable>();
           if(found != null && !CanConsume(touchy, found)) {
               found = null;
           }
       }
       if(found == null) {
            List<Touchable> tc = hitTouchables(touchy, touchy.beginPosition);
            if(tc.Count <= 0) {
                return null;
            }
            found = GetNearestTouchable(touchy.beginPosition, tc);
       }
       return found;
    }


    private static List<Touchable> hitTouchables(Touchy touchy, Vector3 position) {
        List<Touchable> ret = new List<Touchable>();

        Touchable[] ts = GameObject.FindObjectsOfType<Touchable>();
        foreach(Touchable t in ts) {
            if(!t.enabled) {
                continue;
            }
            if(!CanConsume(touchy, t)) {
                continue;
            }
            if(t.hugeTapRange && t.GetComponent<Renderer>().isVisible) {
                ret.Add(t);
            }
        }

        Ray ray = Camera.main.ScreenPointToRay(position);
		RaycastHit[] hits =  Physics.RaycastAll(ray.origin, ray.direction); 
        foreach(RaycastHit hit in hits) {
            Touchable t = hit.transform.gameObject.GetComponent<Touchable>();
            if(t == null) {
                continue;
            }
            // The raycast pass filters with isReadyForTouch and the swip claim, not with
            // CanConsume.
            if(!t.isReadyForTouch()) {
                continue;
            }
            if(t.swip != null) {
                continue;
            }
            Debug.Log("a co tutaj się wyprawia ---------------------------------");
            ret.Add(t);
		}
        
        return ret;
    }   

    static Touchable GetNearestTouchable(Vector3 position, List<Touchable> ts) {
        Ray ray = Camera.main.ScreenPointToRay(position);
        Touchable ret = ts[0];
        foreach(Touchable t in ts) {
            if(VectorUtil.xyFastDistance(ret.transform.position, ray.origin) > VectorUtil.xyFastDistance(t.transform.position, ray.origin)) {
                ret = t;
            }
        }
        return ret;
    }
}
