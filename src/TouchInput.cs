/*
 * Tracks each finger as a Swip and routes it to the Touchable it lands on. Update finds or creates
 * the Swip for each active touch in the shared static swips list and passes it the touch phase; a
 * Swip that reports false is dropped. Until a real touch has been seen, the left mouse button
 * drives a Swip with finger id 0 instead. A Swip picks its Touchable on touch-down, preferring a
 * 2D collider under the point and otherwise the nearest candidate. It then sends position updates
 * and, on release, ConsumeTouch, marking itself used so each press is delivered once.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchInput : MonoBehaviour {
    /// <summary>
    /// Becomes true on the first frame with any touch and is never reset here, so mouse input is
    /// ignored from then on.
    /// </summary>
    public static bool touchDetected = false;
    public static List<Swip> swips = new List<Swip>();

    public static void Clear() {
        swips.Clear();
    }

    void Start () {
	
	}
	

	
	/// <summary>
	/// Returns the Swip for a finger, creating one if needed. When isBegin is true, any existing
	/// Swip with that id is discarded first; for example a new Began on id 2 replaces a leftover
	/// Swip with id 2, so no old positions or touchable carry over.
	/// </summary>
	public static Swip SwipForFingerId(int fingerId, bool isBegin) {
        Swip foundSwip =  null;
        foreach(Swip swip in swips) {
            if(swip.fingerId == fingerId) {
                foundSwip = swip;
                break;
            }
        }
        if(isBegin && foundSwip != null) {
            swips.Remove(foundSwip);
            foundSwip = null;
        }

        if(foundSwip == null) {
            foundSwip = new Swip(fingerId);
            swips.Add(foundSwip);
        }
        return foundSwip;
    }

	void Update ()
	{
		int touchCount = Input.touchCount;
		for(int i = 0; i < touchCount; i ++)
		{
			Touch touch = Input.GetTouch(i);
		    Swip swip = SwipForFingerId(touch.fingerId, touch.phase == TouchPhase.Began);
			if(!swip.UpdateTouch(touch)) {
                // Ended and Canceled return false, so the Swip is removed and the next Began
                // builds a new one.
                swips.Remove(swip);
            }
		}
        if(!touchDetected) {
            if(touchCount > 0) {
                touchDetected = true;
                Debug.Log("touch detected");
            }
            else {
                UpdateFromMouse();
            }
        }
	}

    public void UpdateFromMouse() {
        if(Input.GetMouseButton(0)) {
            // Both branches pass isBegin false, so the same id-0 Swip is reused across clicks. A
            // new press starts because End leaves it inactive and UpdatePosition then takes the
            // TouchDown path.
            Swip swip = SwipForFingerId(0, false);
            swip.UpdatePosition(Input.mousePosition);
        }
        else {
            Swip swip = SwipForFingerId(0, false);
            // End returns early while the Swip is inactive, so calling this on every button-up
            // frame has no effect.
            swip.End(Input.mousePosition);          
        }
    }
    

}

/// <summary>
/// One tracked pointer. Positions are kept in world space with z set to 0, and active tells whether
/// a press is in progress.
/// </summary>
public class Swip
{
    private static RaycastHit hit;
    public Touchable touchable;
    public bool active;
    public int fingerId;
    /// <summary>
    /// World-space distance from the begin point beyond which IsSwipEnough treats the gesture as a
    /// swipe rather than a tap.
    /// </summary>
    public float TAP_DISTANCE = 1F;
    /// <summary>
    /// Set once the touchable has consumed this press; after that, moves only release the
    /// touchable, and End does not consume again.
    /// </summary>
    public bool hasBeenUsed = false;
    
    public Vector3 beginPosition = new Vector3();
    public Vector3 previousPosition = new Vector3();
    public Vector3 lastPosition = new Vector3(); 
    public Vector3 localTouchedPosition;

    public Swip(int fingerId) {
        this.fingerId = fingerId;
        SetInactive(); 
    }

    /// <summary>
    /// Point the dragged touchable should follow: the finger position shifted by that touchable's
    /// draggingDelta.
    /// </summary>
    public Vector3 getTouchPositionUpperFinger(Touchable t) {
        return this.lastPosition + t.draggingDelta;
    }

    public bool UpdateTouch(Touch touch) {
        switch(touch.phase) {
            case TouchPhase.Began:
                UpdatePosition(touch.position);
                return true;
            case TouchPhase.Canceled:
                ReleaseTouchingGo();
                return false;
            case TouchPhase.Ended:
                End(touch.position);
                return false;
            case TouchPhase.Moved:
                UpdatePosition(touch.position);
                return true;
            case TouchPhase.Stationary:
                return true;
        }
        // Any other phase value stops tracking.
        return false;
    }

    /// <summary>
    /// Delivers the touch early when a swipe passes the touchable's limit. A repeatable touchable
    /// keeps the Swip and can be consumed again on later moves; otherwise it is released and the
    /// Swip is marked used.
    /// </summary>
    private void ForceTouchUp(Touchable touchable, Vector3 position) {
        touchable.ConsumeTouch(this);
        if(!touchable.isRepeatable) {
            ReleaseTouchingGo();
        
            this.hasBeenUsed = true;
        }
    }


    /// <summary>
    /// The first update of an inactive Swip is treated as touch-down, which is how a Began touch
    /// and the first mouse frame start a gesture.
    /// </summary>
    public void UpdatePosition(Vector3 position) {
        if(!active) {
            TouchDown(position);
            return;
        }
        if(hasBeenUsed) {
            ReleaseTouchingGo();          
            return;
        }
            
        if(touchable == null) {
            return;
        }
        
        lastPosition = Camera.main.ScreenToWorldPoint(position);
        lastPosition.z = 0;

        // A maxSwipMagnitude of 0 or less turns the limit off. For example, with a limit of 2 and
        // a move from (0,0) to (3,0), the length 3 exceeds 2 and the touch is consumed at once.
        if(touchable.maxSwipMagnitude > 0) {
            if((lastPosition - beginPosition).magnitude > touchable.maxSwipMagnitude) {
                ForceTouchUp(touchable, position);                
                return;
            }
        }

        if(previousPosition != lastPosition) {
            // A minUpdateDistance of 0 passes every change. Otherwise updates are throttled, and
            // previousPosition moves only when an update is sent, so small moves add up until they
            // reach the threshold.
            if(touchable.minUpdateDistance == 0 || (lastPosition - previousPosition).magnitude >= touchable.minUpdateDistance) {     
                if(touchable != null) {
                    touchable.onTouchUpdate(this); //touch position can change
                }
                previousPosition = lastPosition;
            }  
        }
    }
    
    private void TouchDown(Vector3 position) {
        // Resets per-press state so a reused Swip does not keep the previous touchable or used
        // flag.
        touchable = null;
        active = true;
        hasBeenUsed = false;
        
        beginPosition = Camera.main.ScreenToWorldPoint(position);
        beginPosition.z = 0;
        
        previousPosition = beginPosition;
        lastPosition = beginPosition;
        
        touchable = GetNearestTouchable(position);
        if(touchable == null) {
            return;
        }
        // Claiming the touchable with this Swip keeps it out of the raycast candidates that
        // hitTouchables gathers for other fingers.
        touchable.swip = this;
        
        // With duplication, the original is released and a copy, made from the given prefab or
        // else from the touched object itself, takes the touch, and the sage is told about the
        // pair. The copy gets no onTouchDown call here.
        if(touchable.duplicateOnTouchDown) {
            touchable.swip = null;
            GameObject origin = touchable.gameObject;
            GameObject prefabToInstance = touchable.onTouchDownDuplicatePrefab == null ? touchable.gameObject : touchable.onTouchDownDuplicatePrefab;
            GameObject duplicate = (GameObject)GameObject.Instantiate(prefabToInstance, touchable.transform.position, Quaternion.identity);
            touchable = duplicate.GetComponent<Touchable>();
            touchable.swip = this;

            App.app.sage.OnDuplicate(origin, touchable);
        }
        else {
            // Stored before onTouchDown, which may move a draggable object.
            this.localTouchedPosition = touchable.gameObject.transform.localPosition;
            touchable.onTouchDown(this);	
        }   
    }
    
    public void ReleaseTouchingGo() {
        if(touchable != null) {
            touchable.swip = null;
        }
    }
    
    public void End(Vector2 position) {
        if(!active) {
            return;
        }
        
        // Skipped when ForceTouchUp already consumed a non-repeatable touch, so such a press
        // reaches ConsumeTouch only once.
        if(!hasBeenUsed) {            
            lastPosition = Camera.main.ScreenToWorldPoint(position);
            lastPosition.z = 0;

            if(touchable != null) {
                touchable.ConsumeTouch(this);            
                ReleaseTouchingGo();
            }
            
            hasBeenUsed = true;
        }        
        // Always deactivates, so the next UpdatePosition starts a new press.
        SetInactive();
    }    
    
    /// <summary>
    /// Collects candidates in two passes. The first takes every enabled, ready touchable with
    /// hugeTapRange whose renderer is visible, wherever it is. The second adds ready, unclaimed
    /// touchables hit by a 3D ray through the screen point. An object can appear in both passes.
    /// </summary>
    private static List<Touchable> hitTouchables(Vector3 position) {
        List<Touchable> ret = new List<Touchable>();

        Touchable[] ts = GameObject.FindObjectsOfType<Touchable>();
        foreach(Touchable t in ts) {
            if(!t.enabled) {
                continue;
            }
            if(!t.isReadyForTouch()) {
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
            if(!t.isReadyForTouch()) {
                continue;
            }
            if(t.swip != null) {
                continue;
            }
            ret.Add(t);
		}
        return ret;
    }   
    
   public static Touchable GetNearestTouchable(Vector3 position) {
       
       Touchable found = null;
       Vector3 p = Camera.main.ScreenToWorldPoint(position);
       // 2D colliders are checked first, and a hit there wins without a distance comparison, even
       // when another Swip already holds that touchable.
       Collider2D collider2D = Physics2D.OverlapPoint(p);
       if(collider2D) {
           found = collider2D.GetComponent<Touchable>();
           if(found != null && !found.isReadyForTouch()) {
               found = null;
           }
       }
       if(found == null) {
            List<Touchable> tc = hitTouchables(position);
            if(tc.Count <= 0) {
                return null;
            }
            found = GetNearestTouchable(position, tc);
       }
       return found;
    }
    
    /// <summary>
    /// Picks the candidate nearest the ray origin by VectorUtil.xyFastDistance, keeping the earlier
    /// one on ties; the list must not be empty, because ts[0] seeds the search.
    /// </summary>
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

    /// <summary>
    /// Zeroes all positions, so direction helpers called on an inactive Swip work from zero
    /// vectors.
    /// </summary>
    public void SetInactive() {
        active = false;
        beginPosition = new Vector3();
        previousPosition = new Vector3();
        lastPosition = new Vector3(); 
    }
    
    public Vector3 SwipNormalized() {
        return (lastPosition - beginPosition).normalized;
    }

    public Vector3 SwipDirNormalizedFromPrevious() {
        return VectorUtil.SwipDirNormalized(lastPosition - previousPosition);
    }
    
    public Vector3 SwipDirNormalizedFromBegin() {
        return VectorUtil.SwipDirNormalized(lastPosition - beginPosition);
    }

    /// <summary>
    /// Compares the straight-line world distance from the begin point to the last point. For
    /// example, begin (0,0) and last (0.6,0.8) give 1.0, which is not greater than the default 1,
    /// so it counts as a tap.
    /// </summary>
    internal bool IsSwipEnough(float distance)
    {
        return (lastPosition - beginPosition).magnitude > distance;
    }

    internal bool IsSwipEnough()
    {
        return IsSwipEnough(TAP_DISTANCE);
    }
    
}
