/*
 * Second touch pipeline, built on Touchy. Each Update gets or creates a Touchy per finger in this
 * component's list. The Touchy hands itself to a Touchable as soon as one accepts it and then
 * removes itself from the list. Until a real touch is seen, the left mouse button drives a Touchy
 * whose id is a running click counter, so each click gets its own Touchy. The static touchDown
 * flag marks a fresh Began for fast-tap touchables in TouchTool.
 */
using UnityEngine;
using System.Collections.Generic;

public class Toucher : MonoBehaviour {

    /// <summary>
    /// Becomes true on the first real touch; after that, mouse input is never read.
    /// </summary>
    public static bool touchDetected = false;
    public static bool touchDown = false;
    

    /// <summary>
    /// Used as the finger id for mouse presses and raised on each new press, so a click never finds
    /// the Touchy of an earlier one.
    /// </summary>
    public int mouseClickNo = 0;
    public bool mouseIsDown = false;

    public List<Touchy> touchies = new List<Touchy>();
    
    public void RemoveTouchy(Touchy touchy) {
        touchies.Remove(touchy);
    }

    
    void Start () {}



    public void Clear() {
        touchies.Clear();
    }

	
	/// <summary>
	/// Finds the Touchy for a finger id or adds a new one; on isBegin, any earlier Touchy with that
	/// id is dropped first so the press starts clean.
	/// </summary>
	public Touchy TouchyForFingerId(int fingerId, bool isBegin) {
        Touchy foundTouchy =  null;
        foreach(Touchy touchy in touchies) {
            if(touchy.fingerId == fingerId) {
                foundTouchy = touchy;
                break;
            }
        }
        if(isBegin && foundTouchy != null) {
            touchies.Remove(foundTouchy);
            foundTouchy = null;
        }

        if(foundTouchy == null) {
            foundTouchy = new Touchy(this, fingerId);
            touchies.Add(foundTouchy);
        }
        return foundTouchy;
    }

	void Update ()
	{
		int touchCount = Input.touchCount;
		for(int i = 0; i < touchCount; i ++)
		{
			Touch touch = Input.GetTouch(i);
		    Touchy touchy = TouchyForFingerId(touch.fingerId, touch.phase == TouchPhase.Began);
			// Ended and Canceled return false and remove the Touchy, and a successful TryConsume
			// removes it too. In that case a later Moved for the same finger creates a fresh
			// Touchy, which begins a new press at that position.
			if(!touchy.UpdateTouch(touch)) {
                RemoveTouchy(touchy);
            }
		}
        if(!touchDetected) {
            if(touchCount > 0) {
                touchDetected = true;
            }
            else {
                UpdateFromMouse();
            }
        }
	}

    public void UpdateFromMouse() {
        if(Input.GetMouseButton(0)) {
            // Only the first frame of a press raises the counter.
            if(!mouseIsDown) {
                mouseClickNo ++;
                mouseIsDown = true;
            }
            Touchy touchy = TouchyForFingerId(mouseClickNo, false);
            touchy.TouchDown(Input.mousePosition);
        }
        else {
            // Button-up frames do nothing unless a press was in progress.
            if(!mouseIsDown) {
                return;
            }
            mouseIsDown = false;
            // If the press was already consumed and removed, this creates a new Touchy that
            // TouchUp ignores because it is not down, and that Touchy stays in the list.
            Touchy touchy = TouchyForFingerId(mouseClickNo, false);               
            touchy.TouchUp(Input.mousePosition);
        }
    }
    
}

/// <summary>
/// One press in the Touchy pipeline; positions are stored in screen coordinates with z forced to 0.
/// </summary>
[System.Serializable]
public class Touchy
{
    public static int touchyNo = 0;
    
    public bool isDown = false;
    public int fingerId;
    public int no;
    Toucher toucher;
    public bool active2 = false;
    
    public Vector3 beginPosition = new Vector3();
    public Vector3 previousPosition = new Vector3();
    public Vector3 lastPosition = new Vector3(); 

    public Touchy(Toucher toucher, int fingerId) {
        // Pre-increment, so the first Touchy gets no 1 and every later one a higher number.
        this.no = ++Touchy.touchyNo;
        this.toucher = toucher;
        this.fingerId = fingerId;

        Reset(); 
    }

    public void TouchUp(Vector3 position) {
        if(!isDown) {
            return;
        }
        End(position);
        isDown = false;
    }

    /// <summary>
    /// Serves both press start and movement: the first call begins the press, and later calls
    /// update its position.
    /// </summary>
    public void TouchDown(Vector3 position) {
        if(isDown) {
            UpdatePosition(position);
        }
        else {
            isDown = true;
            BeginPosition(position);
        }        
    }

    public bool UpdateTouch(Touch touch) {
        switch(touch.phase) {
            case TouchPhase.Began:
                // Set before TouchDown runs the lookup, so a fast-tap touchable can take the press
                // immediately through CanConsume.
                Toucher.touchDown = true;
                TouchDown(touch.position);
                return true;
            // Canceled clears touchDown and drops the Touchy without consuming it.
            case 
            TouchPhase.Canceled:
            Toucher.touchDown = false;
                return false;
            case TouchPhase.Ended:
                Toucher.touchDown = false;
                TouchUp(touch.position);
                return false;
            case TouchPhase.Moved:
                TouchDown(touch.position);
                return true;
            case TouchPhase.Stationary:
                return true;
        }
        return false;
    }

    public void Reset() {  
        active2 = false; 
        beginPosition = new Vector3();
        previousPosition = new Vector3();
        lastPosition = new Vector3(); 
    }

    
    public void BeginPosition(Vector3 position) {
        beginPosition = position;
        beginPosition.z = 0;
        previousPosition = beginPosition;
        lastPosition = beginPosition;

        TryConsume();
    }

    public Vector3 SwipDirNormalizedFromPrevious() {
        return VectorUtil.SwipDirNormalized(lastPosition - previousPosition);
    }

    private void SetNewLastPosition(Vector2 position) {
        previousPosition = lastPosition;
        lastPosition = position;
        lastPosition.z = 0;
    }

 

    public void UpdatePosition(Vector3 position) {
        if(position == lastPosition) {
            return;
        }
        // Moves under 4 by xyFastDistance, in screen units here, are ignored and do not advance
        // lastPosition, so slow drags add up until one passes the threshold.
        if(VectorUtil.xyFastDistance(lastPosition, position) < 4) {
            return;
        }

        SetNewLastPosition(position);

        TryConsume();
    }
    

    /// <summary>
    /// Release always tries a consume, even if TryConsume refused every earlier position, and
    /// removes the Touchy afterward whether or not a target took it.
    /// </summary>
    public void End(Vector2 position) {
        isDown = false;
        SetNewLastPosition(position);
        Consume();
    } 
    
  
    /// <summary>
    /// Called at press start and after each accepted move; the first touchable that accepts ends
    /// this Touchy's tracking by removing it from the Toucher.
    /// </summary>
    public void TryConsume() {
        Touchable t = TouchTool.GetNearestTouchable(this);
        if(t == null) {
            return;
        }

        t.ConsumeTouch(this);
        toucher.RemoveTouchy(this);
    }

    public void Consume() {

        Touchable t = TouchTool.GetNearestTouchable(this);
        if(t != null) {
            t.ConsumeTouch(this);
        }
        
        toucher.RemoveTouchy(this);
    }
}
