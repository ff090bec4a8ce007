/*
 * Serializable prefabs used by SageGo.BoxForRound for boxes and their fills, plus an audio clip
 * array.
 */
using System;
using UnityEngine;

[Serializable]
public class Prefabs{
  public GameObject box;
  public GameObject boxFill;
}

[Serializable]
public class Skin{
  public Prefabs prefabs;
  public AudioClip[] backgroundMusics;
}
