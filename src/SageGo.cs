/*
 * Marks a GameObject with a lifetime level that decides which clean-up removes it.
 * ThroughtOutRoundGos returns pooled emitted objects to their emitters and throws out Round-level
 * objects. DestroySageGameObjects throws out Sage-level objects under the app root. BoxForRound
 * builds boxes that survive round clears.
 */
using UnityEngine;

public class SageGo : MonoBehaviour {

  public LiveLevel liveLevel;
  public Emitter sourceEmitter;  
  
  void Start () {
  }
	
	void Update () {  
	}

  public static Box BoxForRound(string boxName, Vector3 pos, Vector3 area){  
    return BoxForRound(App.app.skin.prefabs.box, boxName,pos,area,OneScreen.screenPlay);
  }

  public static Box BoxForRound(string boxName, Vector3 pos, Vector3 area, string parentName){  
    return BoxForRound(App.app.skin.prefabs.box, boxName,pos,area,parentName);
  }

  /// <summary>
  /// Builds the box from the prefab, parents it at zero under parentName, then places it at pos. A
  /// fill object is added as its child, scaled to area and kept at the fill prefab's own z.
  /// </summary>
  public static Box BoxForRound(GameObject boxPrefab, string boxName, Vector3 pos, Vector3 area, string parentName){  
    GameObject go=Object.Instantiate(boxPrefab);
    go.name=boxName;
    Go.SetParentAtZero(go,parentName);
    // Boxes are marked Sage level, not Round, so they survive ThroughtOutRoundGos and are removed
    // only by DestroySageGameObjects.
    MarkAsSageGo(go,SageGo.LiveLevel.Sage);
    go.transform.localPosition=pos;
    Box box=go.GetComponent(typeof(Box)) as Box;
    box.area=area;
    box.boxFillGo=Object.Instantiate(App.app.skin.prefabs.boxFill);
    box.boxFillGo.transform.parent=box.transform;
    box.boxFillGo.transform.localPosition=new Vector3(0,0,App.app.skin.prefabs.boxFill.transform.localPosition.z) ;
    box.boxFillGo.transform.localScale=area;    
    return box;
  }

  public static void ThroughtOutRoundGos(bool fastDestroy){
    // FindObjectsOfType sees only active objects. Objects whose emitter has handRecreate set, or
    // that have no emitter, are left where they are.
    EmittedGo[] emittedGos=Object.FindObjectsOfType(typeof(EmittedGo)) as EmittedGo[];
    foreach(EmittedGo go in emittedGos){      
      if(go.emitter!=null && !go.emitter.handRecreate){
        go.emitter.BackToPool(go);
      }
    }
    SageGo[] sagos=Object.FindObjectsOfType(typeof(SageGo)) as SageGo[];
    foreach(SageGo go in sagos){            
      if(go!=null && go.liveLevel==SageGo.LiveLevel.Round){      
        Fxy.ThrowOut(go.gameObject, fastDestroy);
      }
    }    
  }

  public static void DestroySageGameObjects() {    
    // Does nothing while there is no App instance.
    if(App.app==null){      
      return;
    }    
    // The true argument also reaches inactive children, unlike the active-only search in
    // ThroughtOutRoundGos.
    Component[] arr=App.app.rootGo.GetComponentsInChildren(typeof(SageGo),true);    
    foreach(Component comp in arr){      
      if(comp==null){
        continue;
      }
      SageGo sageGo=comp as SageGo;
      if(sageGo!=null && sageGo.liveLevel==LiveLevel.Sage){        
        Fxy.ThrowOut(sageGo.gameObject, true);
      }
    }
  }

  /// <summary>
  /// SageEmitter and Other objects are removed by neither static clean-up method.
  /// </summary>
  public enum LiveLevel{Sage, SageEmitter,Round, Other};

  public static SageGo MarkAsSageGo(GameObject go, LiveLevel liveTime){
    return MarkAsSageGo(go,liveTime, null);
  }

  public static SageGo MarkAsSageGo(GameObject go, LiveLevel liveTime, Emitter emitter){
    // Each call adds a new component, so marking the same object twice leaves two markers.
    SageGo sageGo=go.AddComponent(typeof(SageGo)) as SageGo;
    sageGo.liveLevel=liveTime;
    sageGo.sourceEmitter=emitter;
    return sageGo;
  }
}
