/*
 * Per-object touch settings and the callbacks that act on them. Swip calls onTouchDown,
 * onTouchUpdate and ConsumeTouch(Swip) as a press starts, moves and ends; Touchy uses only
 * ConsumeTouch(Touchy). Draggable objects follow the finger offset by draggingDelta, or hand each
 * step to the sage when dragRestrict is set. Tappable objects report to Game, and an
 * ITouchReceiver on the same object gets updates and then either a swipe or a touch-up.
 */
using UnityEngine;

public class Touchable : MonoBehaviour { 
    public bool duplicateOnTouchDown;
    public GameObject onTouchDownDuplicatePrefab;
    public bool isDragable;
    public Vector3 draggingDelta;
    public Vector3 beforeDrag;
    public bool isTapable;
    public bool isFastTap;
    public bool isRepeatable;
    public bool disableGameFxTransition;
    
    public AudioClip tapAudioClip;
 
    public string tapEvent;
    public string tapEventV1;
    /// <summary>
    /// The Swip currently holding this object. While it is set, the object is left out of raycast
    /// candidates; ReleaseAllSwips clears it on every instance.
    /// </summary>
    public Swip swip;

    public bool stickCamera;
    public Answer answer;

    public ITouchReceiver touchReceiver;
    public float maxSwipMagnitude;
    public float minUpdateDistance;
    public bool hugeTapRange;
    public bool dragRestrict;

    public static void SetActive(GameObject gameObject, bool active) {
	    Touchable touchable = gameObject.GetComponent<Touchable>();
	    Go.SetComponentEnable(touchable, active);
	}
	
	public static void ReleaseAllSwips() {
		foreach(Touchable t in GameObject.FindObjectsOfType<Touchable>()) {
		    t.swip = null;
		}
	}
	
    public bool isReadyForTouch() {
        // Touchables flagged with disableGameFxTransition ignore touches while the app is in its
        // GameFxTransition state.
        if(disableGameFxTransition && App.app.state == App.State.GameFxTransition) {
            return false;
        }
        return true;
    }
    
	void Start () {
	    // Looked up once in Start, so components added later are not seen.
	    answer = GetComponent(typeof(Answer)) as Answer;
	    touchReceiver = GetComponent(typeof(ITouchReceiver)) as ITouchReceiver;
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void DragToCurrentPos() {
        if(dragRestrict) {
            App.app.sage.OnDragStep(swip);
            return;
        }
        // Requires swip to be set; only the Swip path calls this, because ConsumeTouch(Touchy)
        // never drags.
        Go.SetXY(this.gameObject, this.swip.getTouchPositionUpperFinger(this));
    }

    public void onTouchDown(Swip swip) {
        if(isDragable) {            
	        DragToCurrentPos();
        }
    }
 
    public void onTouchUpdate(Swip swip) {
        if(isDragable) {
            DragToCurrentPos();
            if(answer != null) {
                answer.CheckCurrentHot();
            }
        }
        
        if(touchReceiver != null) {
            touchReceiver.TouchUpdate(this);
        }
    }
    
    public void ConsumeTouch(Swip swip) {
        if(isDragable) {
            DragToCurrentPos();
            // Without an App, the drop goes to Game; a draggable that is also tappable reports to
            // Game a second time below.
            if(App.app != null) {
                App.app.sage.OnTouchUp(swip);
            }
            else {
                Game.i().OnTouchUp(this);
            }
        }
        
        if(isTapable) {
            Game.i().OnTouchUp(this);
        }
        
        if(touchReceiver != null) {
            // A press that ends farther than the Swip's TAP_DISTANCE from its start counts as a
            // swipe; otherwise it counts as a touch-up.
            if(swip.IsSwipEnough()) {
                touchReceiver.SwipBy(this);
            }
            else {
                touchReceiver.OnTouchUp(this);
            }
        }
    }

    public void ConsumeTouch(Touchy touchy) {
        if(isTapable) {
            Game.i().OnTouchUp(this);
        }
        
        if(touchReceiver != null) {
            touchReceiver.OnTouchUp(this, touchy);
        }
    }
    
    internal bool IsTapEvent(string eventName)
    {
        return tapEvent.Equals(eventName);
    }
}
