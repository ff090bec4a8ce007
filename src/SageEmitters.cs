/*
 * Holds six Emitter references that FindGos looks up by scene object name through Go.Find. StopAll
 * calls Stop on each one, so FindGos must have run and every emitter must have been found first.
 */
using UnityEngine;
using System;

[Serializable]
public class SageEmitters{
  public Emitter general;
  public Emitter bomb;
  public Emitter endPoint;//runda wygrana
  public Emitter food;
  public Emitter extraTime;
  public Emitter sack;

  internal void FindGos() {
    bomb=Go.Find("emitterBomb");
    general=Go.Find("emitterGeneral");
    food=Go.Find("emitterFood");
    endPoint=Go.Find("emitterEndPoint");
    extraTime=Go.Find("emitterExtraTime");
    sack=Go.Find("emitterSack");    
  }

  internal void StopAll() {
    bomb.Stop();
    food.Stop();
    endPoint.Stop();
    extraTime.Stop();
    sack.Stop();
    general.Stop();
  }
}
