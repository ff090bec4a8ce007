/*
 * Describes one pattern block by its position, kind, color and hint flag, and turns grid cells
 * into local positions. BuildFromMeta takes a preview block from the emitter, styles it, and
 * places it under the named parent. For a hint at level start, it also creates a finished dropped
 * block at twice that position and lowers BlocksSage.howMuch.
 */
using UnityEngine;

public class MetaBlock
{
    public Vector3 localPosition;
    public Block.Kind kind;
    public Block.BlockColor color;
    public bool isHint;


    public MetaBlock(float x, float y, Block.Kind kind, Block.BlockColor color,bool isHint)
    {
        this.localPosition = new Vector3(x, y, 0);
        this.kind = kind;
        this.color = color;
        this.isHint = isHint;
    }


    /// <summary>
    /// The row is shifted down by 8, and only row 1 is a hint. Example: col 3, row 1, kind h2 gives
    /// xy(3, -7, h2, 16) = (3.5 * 16, -7 * 16) = (56, -112), with isHint true.
    /// </summary>
    public static MetaBlock Get(int col, int row, Block.Kind kind, Block.BlockColor color)
    {
        Vector2 xy = MetaBlock.xy(col, row - 8, kind, 16f);
        bool isHint = row == 1;
        return new MetaBlock(xy.x, xy.y, kind, color,isHint);
    }

    public static void SetLocalPos(GameObject go, int col, int row, Block.Kind kind, float size)
    {
        Vector2 xy = MetaBlock.xy(col, row, kind, size);
        Go.SetLocalXY(go, xy.x, xy.y);
    }

    public static Vector2 xy(int col, int row, Block.Kind kind, float size)
    {
        return new Vector2((col + Block.BlockDeltaX(kind)) * size, row * size);
    }


    public static Vector2 GetBlockCollider2DSize(Block.Kind kind)
    {
        if (kind == Block.Kind.h1) { return new Vector2(1 - 0.1f, 1 - 0.1f); }
        if (kind == Block.Kind.h2) { return new Vector2(2 - 0.1f, 1 - 0.1f); }
        return new Vector2(3 - 0.1f, 1 - 0.1f);
    }

    public static void BuildFromMeta(MetaBlock meta, string parentName, bool buildingAlso)
    {
        // Empty cells have the color none and produce no block.
        if (meta.color == Block.BlockColor.none) { return; }

        Emitter e = GameObject.Find("PreviewBlockEmitter").GetComponent<Emitter>();
        BlocksSage blockSage = App.app.sage as BlocksSage;
        Block previewBlock = e.GetOne().GetComponent<Block>();
        previewBlock.previewToDo = true;
        previewBlock.kind = meta.kind;
        previewBlock.color = meta.color;
        previewBlock.isHint = meta.isHint;
        Go.SetParent(previewBlock, parentName);
        previewBlock.Validate();
        previewBlock.transform.localPosition = meta.localPosition;


        // A hint starts already solved: howMuch drops by one, the preview leaves the to-do set,
        // and a dropped copy sits in buildingBox at the doubled position that GetPatternToDo
        // expects.
        if (buildingAlso && previewBlock.isHint)//i.e. level strarting state
        {
            BlocksSage.howMuch--;
            previewBlock.previewToDo = false;
            GameObject dropped = GameObject.Instantiate(blockSage.skin.droppedBlockPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            Block droppedBlock = dropped.GetComponent<Block>();
            droppedBlock.kind = meta.kind;
            droppedBlock.color = meta.color;
            droppedBlock.isHint = previewBlock.isHint;
            droppedBlock.state = Block.State.dropped;
           ((BoxCollider2D)dropped.GetComponent<Collider2D>()).size = MetaBlock.GetBlockCollider2DSize(meta.kind);
            droppedBlock.GetComponent<SageGo>().liveLevel = SageGo.LiveLevel.Round;

            Go.SetParentAtZero(dropped, "buildingBox");
            droppedBlock.transform.localPosition = meta.localPosition * 2f;
            droppedBlock.Validate();
        }
    }
}
