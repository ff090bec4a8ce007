/*
 * Serializable table of the game's assets: confetti sprites, the two verdict sounds, prefabs and
 * one sprite for each color and kind. BlocksSage reads the confetti, sounds and prefabs, and
 * MetaBlock.BuildFromMeta uses the dropped-block prefab for hint blocks. SetSharedSprite sets a
 * scale from the block's kind and then looks up the sprite for its color and kind. Block.Validate
 * calls it, and the scale Validate sets right afterwards replaces the one written here.
 */
using System;
using UnityEngine;

[Serializable]
public class BlocksSageSkin
{
    /// <summary>
    /// OnCorrectDrop cycles through these three sprites, one per correct drop.
    /// </summary>
    public Sprite correctConfetti;
    public Sprite correctConfetti2;
    public Sprite correctConfetti3;

    /// <summary>
    /// Played as one-shots on the App's AudioSource, one for each verdict on a drop.
    /// </summary>
    public AudioClip incorrectSound;
    public AudioClip correctSound;


    /// <summary>
    /// BlocksSage.AddToolBlock instantiates toolBlockPrefab, and MetaBlock.BuildFromMeta
    /// instantiates droppedBlockPrefab for the pre-placed hint blocks.
    /// </summary>
    public GameObject toolBlockPrefab;
    public GameObject droppedBlockPrefab;
    public GameObject colorChooserPrefab;
    public GameObject boardBackgroundPrefab;
    public GameObject colorPaletteBackgroundPrefab;

    /// <summary>
    /// Each color has three sprites, and the suffix 1, 2 or 3 pairs with kind h1, h2 or h3 in
    /// SetSharedSprite.
    /// </summary>
    public Sprite red1;
    public Sprite red2;
    public Sprite red3;

    public Sprite pink1;
    public Sprite pink2;
    public Sprite pink3;

    public Sprite orange1;
    public Sprite orange2;
    public Sprite orange3;

    public Sprite yellow1;
    public Sprite yellow2;
    public Sprite yellow3;

    public Sprite greenLight1;
    public Sprite greenLight2;
    public Sprite greenLight3;

    public Sprite green1;
    public Sprite green2;
    public Sprite green3;

    public Sprite blueSky1;
    public Sprite blueSky2;
    public Sprite blueSky3;

    public Sprite blue1;
    public Sprite blue2;
    public Sprite blue3;

    public Sprite violet1;
    public Sprite violet2;
    public Sprite violet3;

    public Sprite brownLight1;
    public Sprite brownLight2;
    public Sprite brownLight3;

    public Sprite brown1;
    public Sprite brown2;
    public Sprite brown3;

    public Sprite black1;
    public Sprite black2;
    public Sprite black3;

    /// <summary>
    /// Each color and kind pair has its own test, and at most one matches, since a block has one
    /// color and one kind.
    /// </summary>
    internal void SetSharedSprite(Block block)
    {
        // The width is 64 per unit of the kind, for example h2 gives 128 by 64.
        if (block.kind == Block.Kind.h1) { block.transform.localScale = new Vector3(64, 64, 1); }
        if (block.kind == Block.Kind.h2) { block.transform.localScale = new Vector3(128, 64, 1); }
        if (block.kind == Block.Kind.h3) { block.transform.localScale = new Vector3(192, 64, 1); }

        // The color none has no branch, so such a block keeps whatever sprite it had.
        if ((block.color == Block.BlockColor.red) && (block.kind == Block.Kind.h1)) { block.GetComponent<SpriteRenderer>().sprite = this.red1; }
        if ((block.color == Block.BlockColor.red) && (block.kind == Block.Kind.h2)) { block.GetComponent<SpriteRenderer>().sprite = this.red2; }
        if ((block.color == Block.BlockColor.red) && (block.kind == Block.Kind.h3)) { block.GetComponent<SpriteRenderer>().sprite = this.red3; }

        if ((block.color == Block.BlockColor.pink) && (block.kind == Block.Kind.h1)) { block.GetComponent<SpriteRenderer>().sprite = this.pink1; }
        if ((block.color == Block.BlockColor.pink) && (block.kind == Block.Kind.h2)) { block.GetComponent<SpriteRenderer>().sprite = this.pink2; }
        if ((block.color == Block.BlockColor.pink) && (block.kind == Block.Kind.h3)) { block.GetComponent<SpriteRenderer>().sprite = this.pink3; }

        if ((block.color == Block.BlockColor.orange) && (block.kind == Block.Kind.h1)) { block.GetComponent<SpriteRenderer>().sprite = this.orange1; }
        if ((block.color == Block.BlockColor.orange) && (block.kind == Block.Kind.h2)) { block.GetComponent<SpriteRenderer>().sprite = this.orange2; }
        if ((block.color == Block.BlockColor.orange) && (block.kind == Block.Kind.h3)) { block.GetComponent<SpriteRenderer>().sprite = this.orange3; }

        if ((block.color == Block.BlockColor.yellow) && (block.kind == Block.Kind.h1)) { block.GetComponent<SpriteRenderer>().sprite = this.yellow1; }
        if ((block.color == Block.BlockColor.yellow) && (block.kind == Block.Kind.h2)) { block.GetComponent<SpriteRenderer>().sprite = this.yellow2; }
        if ((block.color == Block.BlockColor.yellow) && (block.kind == Block.Kind.h3)) { block.GetComponent<SpriteRenderer>().sprite = this.yellow3; }

        if ((block.color == Block.BlockColor.greenLight) && (block.kind == Block.Kind.h1)) { block.GetComponent<SpriteRenderer>().sprite = this.greenLight1; }
        if ((block.color == Block.BlockColor.greenLight) && (block.kind == Block.Kind.h2)) { block.GetComponent<SpriteRenderer>().sprite = this.greenLight2; }
        if ((block.color == Block.BlockColor.greenLight) && (block.kind == Block.Kind.h3)) { block.GetComponent<SpriteRenderer>().sprite = this.greenLight3; }

        if ((block.color == Block.BlockColor.green) && (block.kind == Block.Kind.h1)) { block.GetComponent<SpriteRenderer>().sprite = this.green1; }
        if ((block.color == Block.BlockColor.green) && (block.kind == Block.Kind.h2)) { block.GetComponent<SpriteRenderer>().sprite = this.green2; }
        if ((block.color == Block.BlockColor.green) && (block.kind == Block.Kind.h3)) { block.GetComponent<SpriteRenderer>().sprite = this.green3; }

        if ((block.color == Block.BlockColor.blueSky) && (block.kind == Block.Kind.h1)) { block.GetComponent<SpriteRenderer>().sprite = this.blueSky1; }
        if ((block.color == Block.BlockColor.blueSky) && (block.kind == Block.Kind.h2)) { block.GetComponent<SpriteRenderer>().sprite = this.blueSky2; }
        if ((block.color == Block.BlockColor.blueSky) && (block.kind == Block.Kind.h3)) { block.GetComponent<SpriteRenderer>().sprite = this.blueSky3; }

        if ((block.color == Block.BlockColor.blue) && (block.kind == Block.Kind.h1)) { block.GetComponent<SpriteRenderer>().sprite = this.blue1; }
        if ((block.color == Block.BlockColor.blue) && (block.kind == Block.Kind.h2)) { block.GetComponent<SpriteRenderer>().sprite = this.blue2; }
        if ((block.color == Block.BlockColor.blue) && (block.kind == Block.Kind.h3)) { block.GetComponent<SpriteRenderer>().sprite = this.blue3; }

        if ((block.color == Block.BlockColor.violet) && (block.kind == Block.Kind.h1)) { block.GetComponent<SpriteRenderer>().sprite = this.violet1; }
        if ((block.color == Block.BlockColor.violet) && (block.kind == Block.Kind.h2)) { block.GetComponent<SpriteRenderer>().sprite = this.violet2; }
        if ((block.color == Block.BlockColor.violet) && (block.kind == Block.Kind.h3)) { block.GetComponent<SpriteRenderer>().sprite = this.violet3; }

        if ((block.color == Block.BlockColor.brownLight) && (block.kind == Block.Kind.h1)) { block.GetComponent<SpriteRenderer>().sprite = this.brownLight1; }
        if ((block.color == Block.BlockColor.brownLight) && (block.kind == Block.Kind.h2)) { block.GetComponent<SpriteRenderer>().sprite = this.brownLight2; }
        if ((block.color == Block.BlockColor.brownLight) && (block.kind == Block.Kind.h3)) { block.GetComponent<SpriteRenderer>().sprite = this.brownLight3; }

        if ((block.color == Block.BlockColor.brown) && (block.kind == Block.Kind.h1)) { block.GetComponent<SpriteRenderer>().sprite = this.brown1; }
        if ((block.color == Block.BlockColor.brown) && (block.kind == Block.Kind.h2)) { block.GetComponent<SpriteRenderer>().sprite = this.brown2; }
        if ((block.color == Block.BlockColor.brown) && (block.kind == Block.Kind.h3)) { block.GetComponent<SpriteRenderer>().sprite = this.brown3; }

        if ((block.color == Block.BlockColor.black) && (block.kind == Block.Kind.h1)) { block.GetComponent<SpriteRenderer>().sprite = this.black1; }
        if ((block.color == Block.BlockColor.black) && (block.kind == Block.Kind.h2)) { block.GetComponent<SpriteRenderer>().sprite = this.black2; }
        if ((block.color == Block.BlockColor.black) && (block.kind == Block.Kind.h3)) { block.GetComponent<SpriteRenderer>().sprite = this.black3; }


    }
}
