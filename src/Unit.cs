/*
 * Defines a grid unit component with its tile cell and legacy type, and maps prefab kinds to the
 * prefabs of the current skin; prefab initialises the app before it reads the skin.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

// It is an unit into logical world
public class Unit: MonoBehaviour
{
    /// <summary>
    /// Unlike the older Type enum, prefab kinds split partitions into horizontal and vertical and
    /// add StoneHalf.
    /// </summary>
    public enum PrefabType 
    {
        None,
        Box,
        Hero,
        Diamond,
        Exit,
        ExtraTime,
        Bomb,
        Ice,
        Key,
        Padlock,
        PartitionHorizontal,
        PartitionVertical,
        Shuffler,
        Stone,
        StoneHalf,
        Switch,
        Teleport,
        Water,
        Worm01,
        Worm02
    }
    
    /// <summary>
    /// The legacy kind of this unit; its values are ordered differently from PrefabType, so the two
    /// enums cannot be converted into each other by number.
    /// </summary>
    public Unit.Type type;

    /// <summary>
    /// The tile cell this unit is tied to.
    /// </summary>
    public TileCell cell;
    
    /// <summary>
    /// None and any value without a case fall out of the switch and return null.
    /// </summary>
    public static GameObject prefab(Unit.PrefabType unitType) {
        App.Init();
        var sage = App.app.sage as RiddlerSage;

        switch (unitType) {
            case Unit.PrefabType.Box: 
                return sage.skin.prefabs.box;

            case Unit.PrefabType.Bomb: 
                return sage.skin.prefabs.bomb;

            case Unit.PrefabType.Hero: 
                return sage.skin.prefabs.hero;

            case Unit.PrefabType.Exit: 
                return sage.skin.prefabs.exit;

            case Unit.PrefabType.Diamond:
                return sage.skin.prefabs.diamond;

            case Unit.PrefabType.ExtraTime: 
                return sage.skin.prefabs.extraTime;

            case Unit.PrefabType.Ice: 
                return sage.skin.prefabs.ice;

            case Unit.PrefabType.Key: 
                return sage.skin.prefabs.key;

            case Unit.PrefabType.Padlock: 
                return sage.skin.prefabs.padlock;

            case Unit.PrefabType.PartitionHorizontal: 
                return sage.skin.prefabs.partitionHorizontal;

            case Unit.PrefabType.PartitionVertical: 
                return sage.skin.prefabs.partitionVertical;

            case Unit.PrefabType.Shuffler: 
                return sage.skin.prefabs.shuffler;

            case Unit.PrefabType.Stone: 
                return sage.skin.prefabs.stone;

            case Unit.PrefabType.StoneHalf: 
                return sage.skin.prefabs.stoneHalf;

            case Unit.PrefabType.Switch: 
                return sage.skin.prefabs.switchP;

            case Unit.PrefabType.Teleport: 
                return sage.skin.prefabs.teleport;
        
            case Unit.PrefabType.Water: 
                return sage.skin.prefabs.water;

            case Unit.PrefabType.Worm01: 
                return sage.skin.prefabs.worm01;

            case Unit.PrefabType.Worm02: 
            return sage.skin.prefabs.worm02;

        }   
        return null;
    }
    
    /// <summary>
    /// Returns true for every tag, and the argument is not read.
    /// </summary>
    public static bool IsEditorable(string tag) {
        return true;
    }

    /// <summary>
    /// Realigns the unit through its Autoalignment component, which must be present; subclasses can
    /// override this virtual method.
    /// </summary>
    public virtual void Validate() {
        (GetComponent(typeof(Autoalignment)) as Autoalignment).Align();
    }


    // UnitType for old code
    public enum Type 
    {
        None,
        Box,
        Hero,
        Stone,
        Diamond,
        Exit,
        ExtraTime,
        Bomb,
        Ice,
        Key,
        Padlock,
        /// <summary>
        /// A single Partition value stands for both partition kinds in PrefabType.
        /// </summary>
        Partition,
        Shuffler,
        Switch,
        Water,
        Worm01,
        Worm02,
        Teleport,
        /// <summary>
        /// EnemyStatic has no PrefabType counterpart, and StoneHalf has no Type counterpart.
        /// </summary>
        EnemyStatic
    }
}
