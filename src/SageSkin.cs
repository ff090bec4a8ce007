/*
 * Serializable skin assets: level-start and game-over sounds, the background material set by
 * ActivateSage, and the pause overlay prefab.
 */
using System;
using UnityEngine;

[Serializable]
public class SageSkin{
  public SageSounds sounds;
  public Material screenBackgroundMaterial;
  public GameObject pauseScreen;
  
}
[Serializable]
public class SageSounds {
  public AudioClip[] backgroundMusics;
  public AudioClip levelStarted;
  public AudioClip gameOver;
}
