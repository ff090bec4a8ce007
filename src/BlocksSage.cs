/*
 * Runs the block-copying game on top of Sage: it fills the four title previews for a page of
 * levels, handles paging, level start and paint taps, and judges drag-and-drop moves. A drag runs
 * OnDuplicate (copy the tool block, grey out the toolbox), then OnDragStep per move, then
 * OnTouchUp, which re-enables the toolbox and matches the drop against the nearest open preview
 * block. The static howMuch is shared with MetaBlock.BuildFromMeta: it counts pattern blocks still
 * to place, and IsRoundCompleted reads it.
 */
using UnityEngine;

using System;

public class BlocksSage : Sage
{
    public BlocksSageSkin skin;
    public BlocksLevelBoss levelBoss;
    public static int levelsCount = 36;
    /// <summary>
    /// Static, so the palette is raised once per run, not once per sage instance.
    /// </summary>
    public static bool wasUp;
    /// <summary>
    /// Counts correct drops. The interstitial is asked for only when the count equals exactly 5,
    /// and nothing here resets it.
    /// </summary>
    public int correctCountForInterstatialAds;




    // Use this for initialization
    public override void Init()
    {
        base.Init();
        // Init and CreateRoundPieces both create the level boss lazily, so neither relies on the
        // other running first.
        if (levelBoss == null)
        {
            levelBoss = new BlocksLevelBoss();
        }
        this.RecreateRoundPieces(this.currentLevel, true, true);
    }

    public override void AfterCenterWorkArea()
    {
        if (wasUp)
        {
            return;
        }


        GameObject paletteBackground = GameObject.Find("paintsPalette");
        if (paletteBackground == null)
        {
            Debug.Log("no paints palette");
            return;
        }
        // Raises the palette 10 units on y.
        paletteBackground.transform.position = paletteBackground.transform.position + new Vector3( 0, 10f,0);
        wasUp = true;
    }

    /// <summary>
    /// The page size of the title screen, and also the step used by the next and prior taps.
    /// </summary>
    public int screensOnTitleCount = 4;
    public void ShowPreviewsOnTitleScreen()
    {
        // Pages hold 4 levels. Example: currentLevel 13 gives page 3, so firstLevel = 4*3 % 36 = 12
        // and the previews show levels 12 to 15.
        int pageIdx = this.currentLevel / this.screensOnTitleCount;
        // * binds before %, so this is (4*pageIdx) % 36. firstLevel is always a multiple of 4, at most
        // 32, so firstLevel+3 never passes 35 while screensOnTitleCount is 4 and levelsCount is 36.
        int firstLevel = this.screensOnTitleCount* pageIdx %  BlocksSage.levelsCount;
        // buildingAsWell is false, so the previews place no hint blocks in the building box and
        // leave howMuch alone.
        this.levelBoss.levelsMetadata[firstLevel].FillGo("preview0Blocks", false, firstLevel);
        this.levelBoss.levelsMetadata[firstLevel + 1].FillGo("preview1Blocks", false, firstLevel + 1);
        this.levelBoss.levelsMetadata[firstLevel + 2].FillGo("preview2Blocks", false, firstLevel + 2);
        this.levelBoss.levelsMetadata[firstLevel + 3].FillGo("preview3Blocks", false, firstLevel + 3);

    }

    public override void CreateRoundPieces(int level)
    {
         this.SetWorkAreaYPositionBasedIfBannerExists();

        if (this.levelBoss == null)
        {
            this.levelBoss = new BlocksLevelBoss();
        }
        this.levelBoss.SetLevel(level);
        this.ShowPreviewsOnTitleScreen();
    }

    public override void OnStartLevel()
    {
        // The next level after a round is checked as a tap at the title is: a locked puzzle
        // opens the shop, with the title paged to it.
        if (BlocksLevelBoss.CurrentPuzzleIsFree(this.currentLevel)) { base.OnStartLevel(); }
        else { this.RecreateRoundPieces(this.currentLevel, true, false); OneScreen.ShowShop(); }
    }

    public override void OnTap(Touchable touchable)
    {
        if (touchable.IsTapEvent("nextPuzzle"))
        {
            // currentLevel may pass 35 here; the paging wraps it. Example: 34 + 4 = 38 gives page
            // 9, firstLevel 36 % 36 = 0, so levels 0 to 3 show.
            this.currentLevel += this.screensOnTitleCount;
            this.RecreateRoundPieces(this.currentLevel, true, false);
            return;
        }
        else if (touchable.IsTapEvent("priorPuzzle"))
        {
            this.currentLevel -= this.screensOnTitleCount;
            // Going below zero jumps to the last index, for example 35, which gives page 8 and
            // levels 32 to 35.
            if (this.currentLevel < 0) { this.currentLevel = this.levelBoss.levelsMetadata.Count - 1; }
            this.RecreateRoundPieces(this.currentLevel, true, false);
            return;
        }
        else if (touchable.IsTapEvent("startCurrentLevel"))
        {
            int slot = int.Parse(touchable.tapEventV1); /// 0, 1, 2 or 3 only
            // This keeps the page and swaps in the slot. Example: currentLevel 13 with slot 2
            // gives 13 - 1 + 2 = 14.
            currentLevel = currentLevel - (currentLevel % screensOnTitleCount) + slot;
            if (BlocksLevelBoss.CurrentPuzzleIsFree(currentLevel))
            {
                this.RecreateRoundPieces(this.currentLevel, true, false);
                App.app.StartLevel(this.currentLevel);
            }
            else
            {
                OneScreen.ShowShop();
            }
            return;
        }




        else if (touchable.IsTapEvent("changePaint"))
        {
            this.SwitchPaintTo(touchable.gameObject);
            return;
        }
        base.OnTap(touchable);
    }

    /// <summary>
    /// Pattern blocks still to place in this round; hint placement and correct drops lower it.
    /// </summary>
    public static int howMuch;
    public static int i;
    /// <summary>
    /// Recolors only the blocks still in the palette state; the tapped object's name picks the
    /// color through Block.ChangePaintGoNameToColor.
    /// </summary>
    private void SwitchPaintTo(GameObject tappedGo)
    {
        balloonsParams.Fireworks2(tappedGo.transform.position, tappedGo.GetComponent<SpriteRenderer>().sprite, 5);


        foreach (Block block in GameObject.FindObjectsOfType<Block>())
        {
            if (block.state != Block.State.palette) { continue; }
            block.color = Block.ChangePaintGoNameToColor(tappedGo.name);
            block.Validate();
        }
    }

    private void AddToolBlock(Block.BlockColor blockColor, Block.Kind kind, float x, float y)
    {
        Block bl = null;
        bl = GameObject.Instantiate(this.skin.toolBlockPrefab).GetComponent<Block>();
        bl.color = blockColor;
        bl.kind = kind;
        // Validate runs before parenting, so the kind and color are set before the block joins
        // toolBox.
        bl.Validate();
        Go.SetParentAtZero(bl.gameObject, "toolBox");
        Go.SetLocalXY(bl.gameObject, x, y);
    }


    /// <summary>
    /// The touchable is the fresh copy. It takes the original's color and kind, starts in the
    /// dragging state, and moves to buildingBox 60 units higher and 2 lower in z. A copy without a
    /// Block is left untouched.
    /// </summary>
    public override void OnDuplicate(GameObject original, Touchable touchable)
    {
        Block originalBlock = original.GetComponent<Block>();

        Block newBlock = touchable.GetComponent<Block>();
        if (!newBlock) {return;}

        newBlock.state = Block.State.dragging;
        newBlock.color = originalBlock.color;
        newBlock.kind = originalBlock.kind;
        ((BoxCollider2D)newBlock.GetComponent<Collider2D>()).size = MetaBlock.GetBlockCollider2DSize(originalBlock.kind);
        newBlock.Validate();

        // The toolbox stays disabled until OnTouchUp enables it again.
        SetToolBoxEnable(false);

        Go.SetParentGameObject(newBlock.gameObject, "buildingBox");
        newBlock.transform.position += new Vector3(0, 60, -2);
    }

    public override void OnDragStep(Swip swip)
    {
        Vector3 delta = swip.lastPosition - swip.previousPosition;
        Rigidbody2D rgb = swip.touchable.gameObject.GetComponentInChildren<Rigidbody2D>();
        // The move goes through Rigidbody2D.MovePosition by the frame's delta, so a Rigidbody2D
        // must sit on the object or a child.
        rgb.MovePosition(rgb.transform.position + delta);
    }

    public override void OnTouchUp(Swip swip)
    {
        Block droppedBlock = swip.touchable.GetComponent<Block>();
        if (droppedBlock == null) { return; } //nie blok 
        swip.touchable.isDragable = false;

        droppedBlock.state = Block.State.dropped;
        droppedBlock.GetComponent<SageGo>().liveLevel = SageGo.LiveLevel.Round;


        // Removing the Rigidbody2D stops OnDragStep-style physics moves on a placed block.
        GameObject.Destroy(droppedBlock.GetComponent<Rigidbody2D>());

        Block correct = GetPatternToDo(droppedBlock);
        // The toolbox is enabled before the verdict, so it comes back on both the correct and the
        // incorrect path.
        SetToolBoxEnable(true);
        // A null pattern, meaning no open preview within range, counts as incorrect.
        bool isCorrect = (correct != null && correct.color == droppedBlock.color && correct.kind == droppedBlock.kind);
        if (isCorrect) { OnCorrectDrop(droppedBlock, correct); }
        else { OnIncorrectDrop(droppedBlock); }
    }

    public void OnIncorrectDrop(Block droppedBlock)
    {
        App.app.GetComponent<AudioSource>().PlayOneShot(this.skin.incorrectSound);


        Fxy.JustThrowOut(droppedBlock.gameObject);
    }


    public void OnCorrectDrop(Block droppedBlock, Block patternBlock)
    {
        correctCountForInterstatialAds++;
        if (correctCountForInterstatialAds == 5)
        {
            AdsTool.ShowInterstatialIfAllows();
        }

        // Clearing previewToDo stops GetPatternToDo from matching this pattern block again.
        patternBlock.previewToDo = false;
        BlocksSage.howMuch = BlocksSage.howMuch-1;
        Debug.Log("howMuch: " + BlocksSage.howMuch);
        // The building box uses twice the preview coordinates, the same factor as in
        // GetPatternToDo and BuildFromMeta.
        droppedBlock.gameObject.transform.localPosition = patternBlock.transform.localPosition*2;

        App.app.GetComponent<AudioSource>().PlayOneShot(this.skin.correctSound);

        // Adds 10 points and then 60 to the timer for each correct drop.
        App.app.points.SetValueToAdd(10,false);

        App.app.timer.SetValueToAdd(60,false); // alittle bit mechanic 

        // Rotates the three confetti sprites. The first drop gives correctDrops = 1, which uses
        // correctConfetti2.
        correctDrops++;
        if (correctDrops % 3 == 0) {balloonsParams.Fireworks2(droppedBlock.gameObject.transform.position, this.skin.correctConfetti, 5);}
        else if (correctDrops % 3 == 1) {balloonsParams.Fireworks2(droppedBlock.gameObject.transform.position, this.skin.correctConfetti2, 5);}
        else {balloonsParams.Fireworks2(droppedBlock.gameObject.transform.position, this.skin.correctConfetti3, 5);}



        // Runs after howMuch is lowered, so the round check sees the new count.
        CheckRoundState();
    }

    private int correctDrops;

    /// <summary>
    /// Works in three passes over the scene: paint choosers, blocks in the palette state, which are
    /// also faded to 0.3 alpha when disabled, and any touchable with a collider whose parent is
    /// named toolBox.
    /// </summary>
    public void SetToolBoxEnable(bool enabled)
    {
        foreach (PaintChooser c in FindObjectsOfType<PaintChooser>())
        {
            c.GetComponent<Collider2D>().enabled = enabled;
        }
        foreach (Block b in FindObjectsOfType<Block>())
        {
            if (b.state != Block.State.palette) { continue;}
            b.GetComponent<Collider2D>().enabled = enabled;
            if (enabled) { Go.SetAlpha(b.gameObject, 1f); }
            else { Go.SetAlpha(b.gameObject, 0.3f); }
        }
        foreach (Touchable t in FindObjectsOfType<Touchable>())
        {
            if (t.transform.parent == null) { continue; }
            if (!"toolBox".Equals(t.transform.parent.name)) { continue; }
            if (t.GetComponent<Collider2D>() == null) { continue; }
                t.GetComponent<Collider2D>().enabled = enabled;
        }
    }


    /// <summary>
    /// Finds the open preview block nearest to the drop, within 16 units. A preview position is
    /// doubled before the comparison. Example: a preview at (8, -112) becomes (16, -224); a drop at
    /// (20, -220) is about 5.66 away, so it matches. It returns null when none is close enough. It
    /// needs a previewBox object in the scene.
    /// </summary>
    public static Block GetPatternToDo(Block droppedBlock)
    {
        float minDistance = 16;
        Block minBlock = null;

        GameObject previewGo = GameObject.Find("previewBox");
        foreach (Block block in previewGo.GetComponentsInChildren<Block>())
        {
            if (block.state != Block.State.preview) { continue; }  /// so tools are NOT included
            if (!block.previewToDo) { continue; }
            float mag = (new Vector2(block.transform.localPosition.x * 2 - droppedBlock.transform.localPosition.x, block.transform.localPosition.y * 2 - droppedBlock.transform.localPosition.y)).magnitude;
            if (mag < minDistance)
            {
                Debug.Log("nowe min: " + block);
                minDistance = mag; minBlock = block;
            }
        }
        if (minBlock == null) { Debug.Log("nie znalazl, a minDistance: " + minDistance + " droppedLocal " + droppedBlock.transform.localPosition); }

        return minBlock; 
    }


    /// <summary>
    /// Zero or below counts as done, so an extra decrement still ends the round.
    /// </summary>
    public override bool IsRoundCompleted()
    {
        return howMuch <= 0;
    }

    public override bool LevelSuccessed()
    {

        return true;
    }


}
