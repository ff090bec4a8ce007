/*
 * Serializable inspector groups for the tile puzzle: prefabs for each kind of unit, plus a sound.
 */
using UnityEngine;

[System.Serializable]
public class RiddlerSkin  {

	public RiddlerSkinPrefabs prefabs;
 	public RiddlerSkinSounds sounds;
	
}

[System.Serializable]
public class RiddlerSkinSounds  {
 	/// <summary>
 	/// RiddlerHero plays this sound when a pushed box lands in water.
 	/// </summary>
 	public AudioClip boxToWater;
}


[System.Serializable]
public class RiddlerSkinPrefabs  {
	public GameObject bomb;
	public GameObject box;
	public GameObject hero;
	public GameObject ice;
	public GameObject key;
	public GameObject padlock;
	public GameObject partitionHorizontal;
	public GameObject partitionVertical;
	public GameObject shuffler;
	public GameObject stone;
	public GameObject stoneHalf;
	public GameObject switchP;
	public GameObject teleport;
    public GameObject water;
    public GameObject worm01;
    public GameObject worm02;
	public GameObject exit;
	public GameObject extraTime;
	public GameObject diamond;
 
}
