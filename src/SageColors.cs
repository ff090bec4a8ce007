/*
 * Serializable holder for one Color setting, edited in the Unity inspector.
 */
using UnityEngine;
using System;

[Serializable]
public class SageColors{
  public Color answerPredefined;
}
