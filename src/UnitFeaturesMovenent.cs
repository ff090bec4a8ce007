/*
 * Serializable feature block holding a single revolverDoorAbility flag.
 */
using System;
using UnityEngine;

[Serializable]
public class UnitFeaturesMovenent
{
    public bool revolverDoorAbility;
}
