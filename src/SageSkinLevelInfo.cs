using System;
using UnityEngine.Audio;
using Random = System.Random;
using Resources = UnityEngine.Resources;

using UnityEngine;

// A one sceen with witch start a level
[Serializable]
public class SageSkinLevelInfo
{
    /// <summary>
    /// Serializable so Unity can store and edit this value inside its owner.
    /// </summary>
    public float levelInfoShowtime;
}
