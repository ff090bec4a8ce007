/*
 * Holds one puzzle piece: its kind, color and state decide the sprite and scale that Validate
 * applies through the running BlocksSage's skin. Static helpers turn a kind into a horizontal grid
 * offset for layout and a paint object's name into a color. Callers set kind, color and state
 * first and then call Validate, because nothing here refreshes the look by itself.
 */
using System;
using UnityEngine;

public class Block : MonoBehaviour
{
    public Touchable touchable;
    public Autoalignment autoalignment;
    public Kind kind = Kind.h1;
    public BlockColor color;
    public State state = State.palette;

    public bool previewToDo; /// just in preview area; set to false after match
    public bool isHint;

    public static float unitBlockWidth = 32;
    public static float unitBlockHeight = 32;

    /// <summary>
    /// Sprite first, scale second: the skin also writes a scale, and the GetLocalScale value set
    /// after it is the one that stays. It needs App.app.sage to be a BlocksSage, or blockSage is
    /// null.
    /// </summary>
    public void Validate()
    {
        BlocksSage blockSage = App.app.sage as BlocksSage;
        blockSage.skin.SetSharedSprite(this);
        this.transform.localScale = this.GetLocalScale();
    }

    void Start()
    {
        autoalignment = this.GetComponent<Autoalignment>();
        touchable = this.GetComponent<Touchable>();
    }



    /// <summary>
    /// Preview blocks get half size, 16 by 16, against 32 by 32 in every other state.
    /// </summary>
    public Vector3 GetLocalScale()
    {
        if (state == State.preview) { return new Vector3(unitBlockWidth * 0.5f, unitBlockHeight * 0.5f, 1); }
        return new Vector3(unitBlockWidth, unitBlockHeight * 1, 1);
    }

    /// <summary>
    /// Example: col 2 of kind h3 at size 16 lands at (2 + 1) * 16 = 48 in MetaBlock.xy.
    /// </summary>
    internal static float BlockDeltaX(Kind kind)
    {
        if (kind == Kind.h1) return 0;
        if (kind == Kind.h2) return 0.5f;
        if (kind == Kind.h3) return 1;
        return 1;
    }

    public enum Kind
    {
        h1,
        h2,
        h3,

    }

    public enum State
    {
        palette, // in toolBox        
        preview, //in previewBox
        dropped, //on BuildingBox
        dragging, //above BuildingBBox on touch control
    }


    public enum BlockColor
    {
        none,
        red, pink, orange, yellow, greenLight, green, blueSky, blue, violet, brownLight, brown, black
    }


    /// <summary>
    /// This is an exact, case-sensitive match, and any unknown name gives black, so the result is
    /// never none.
    /// </summary>
    public static BlockColor ChangePaintGoNameToColor(string goName)
    {
        if ("paintRed".Equals(goName)) { return BlockColor.red; }
        if ("paintPink".Equals(goName)) { return BlockColor.pink; }
        if ("paintOrange".Equals(goName)) { return BlockColor.orange; }
        if ("paintYellow".Equals(goName)) { return BlockColor.yellow; }
        if ("paintGreenLight".Equals(goName)) { return BlockColor.greenLight; }
        if ("paintGreen".Equals(goName)) { return BlockColor.green; }
        if ("paintBlueSky".Equals(goName)) { return BlockColor.blueSky; }
        if ("paintBlue".Equals(goName)) { return BlockColor.blue; }
        if ("paintViolet".Equals(goName)) { return BlockColor.violet; }
        if ("paintBrownLight".Equals(goName)) { return BlockColor.brownLight; }
        if ("paintBrown".Equals(goName)) { return BlockColor.brown; }
        if ("paintBlack".Equals(goName)) { return BlockColor.black; }
        return BlockColor.black;
    }

}
