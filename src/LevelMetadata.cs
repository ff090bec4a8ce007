/*
 * Holds one level's block layout and places it under a named parent, either as a title preview or
 * with its hint blocks built as well. It then sets the nearby label to empty for free puzzles, or
 * to the translated full-version text for locked ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelMetadata
{
    public IList<MetaBlock> metablocks;

    public LevelMetadata()
    {
        this.metablocks = new List<MetaBlock>();
    }

    public void FillGo(string parentGoName, bool buildingAsWell, int level)
    {
        foreach (MetaBlock mb in this.metablocks)
        {
            MetaBlock.BuildFromMeta(mb, parentGoName, buildingAsWell);
        }


        GameObject place = GameObject.Find(parentGoName);
        TextMesh textmesh = place.transform.parent.GetComponentInChildren<TextMesh>();
        // If no TextMesh sits under the parent's parent, the label step is skipped.
        if (textmesh == null) { return; }
        if (BlocksLevelBoss.CurrentPuzzleIsFree(level))
        {
            textmesh.text = string.Empty;
        }
        else
        {
            textmesh.text = Localizator.translate("#fullVersion");
        }

    }

}
