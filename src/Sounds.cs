/*
 * A serializable class with no members.
 */
using System;
using UnityEngine;



[System.Serializable]
public class Sounds{
 
}
