/*
 * Runs an addition and subtraction drill on a single diagram box. Each round fills a Cross55 with
 * four numbers a, b, c and d and the four results ab, cd, ac and bd, then asks it to create answer
 * boxes in that box. CreateSageGameObjects must run first, because CreateRoundPieces reads
 * boxes[0]. Of the 20 levels, even levels from 4 upward use subtraction and the rest use addition,
 * with number ranges taken from GetMax. Dragged answers are handed to their Answer component on
 * touch-up and marked when duplicated.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SageAdd : Sage
{
    public static int a, b, c, d,
           ab, cd, ac, bd;
    public static string abSign;
    /// <summary>
    /// Counter for BalloonsPrize: starting at 2 makes the first call win and then every third call
    /// after it, so calls 1, 4 and 7 return true.
    /// </summary>
    public int k = 2;


    public override void CreateSageGameObjects()
    {
        base.CreateSageGameObjects();
        boxes.Add(GameObject.Find("diagram").GetComponent<Box>());
    }

    public override void OnDuplicate(GameObject original, Touchable touchable)
    {
        Answer answer = touchable.GetComponent<Answer>();
        if (answer != null)
        {
            answer.SetAsJustDuplicated();
        }
    }

    public override void OnTouchUp(Swip swip)
    {
        Answer answer = swip.touchable.GetComponent<Answer>();
        if (answer != null)
        {
            answer.OnEndDrag(swip);
        }
    }

    public override bool BalloonsPrize()
    {
        k++;
        if (k == 3)
        {
            k = 0;
            return true;
        }
        return false;
    }

    public override bool LevelSuccessed()
    {
        // Requires more than 100 points per round reached, so round 0 needs over 100 and round 2
        // over 300; the threshold lives in SageMathMultiplication.
        return App.app.points.value > SageMathMultiplication.mathLevelSuccesedPoints * (App.app.round.Int() + 1);
    }

    public override bool IsRoundCompleted()
    {
        return Sage.UnansweredAnswerBoxes() <= 0;
    }

    public override bool IsAnswerValue(string s)
    {
        return Sage.IsDigit(s);
    }

    public override int LevelsCount()
    {
        return 20;
    }

    /// <summary>
    /// Upper bound for the drawn numbers by level; for example, level 5 gives 7, and level 11 gives
    /// 5, which mnoznik scales by 10.
    /// </summary>
    static int GetMax(int level)
    {
        if (level <= 1)
        {
            return 2;
        }
        else if (level <= 2)
        {
            return 3;
        }
        else if (level <= 4)
        {
            return 5;
        }
        else if (level <= 6)
        {
            return 7;
        }
        else if (level <= 8)
        {
            return 8;
        }
        else if (level <= 10)
        {
            return 10;
        }
        else if (level <= 11)
        {
            return 5;
        }
        else if (level <= 14)
        {
            return 15;
        }
        else if (level <= 16)
        {
            return 20;
        }
        else if (level <= 18)
        {
            return 30;
        }
        else
        {
            return 50;
        }
    }

    static int mnoznik(int level)
    {
        if (level == 11)
        {
            return 10;
        }
        return 1;
    }

    public override void CreateRoundPieces(int level)
    {
        Cross55 c55 = new Cross55();

        // Example: level 4 draws subtraction with max 5, and level 5 draws addition with max 7.
        if (level >= 3 && level % 2 == 0)
        {
            FillParametersOdejmowanie(level, c55);
        }
        else
        {
            FillParametersDodawanie(level, c55);
        }

        c55.CreateAnswerBoxes(boxes[0]);
    }

    public void FillParametersOdejmowanie(int level, Cross55 c55)
    {
        int max = GetMax(level);
        // For max above 10, a starts at 10; otherwise a is drawn between max − 2 and max as given
        // to OneInt, for example 3 to 5 for max 5.
        if (max > 10)
        {
            c55.a = Randomizer.OneInt(10, max);
        }
        else
        {
            c55.a = Randomizer.OneInt(max - 2, max);
        }
        IList<int> r = Randomizer.Random(2, 0, c55.a, 0);
        c55.b = r[0];
        c55.c = r[1];
        // d's upper argument is the smaller of b and c, the two values that c − d and b − d
        // subtract it from.
        c55.d = Randomizer.OneInt(0, Mathf.Min(c55.b, c55.c));
        c55.ab = c55.a - c55.b;
        c55.cd = c55.c - c55.d;
        c55.ac = c55.a - c55.c;
        c55.bd = c55.b - c55.d;
        string minus = "-";
        c55.abSign = minus;
        c55.cdSign = minus;
        c55.acSign = minus;
        c55.bdSign = minus;
    }

    public static void FillParametersDodawanie(int level, Cross55 c55)
    {
        int max = GetMax(level);
        IList<int> r = Randomizer.Random(4, 0, max, 2);
        // Level 11 multiplies each drawn value by 10, so a draw of 3 becomes 30 and all sums come
        // in tens.
        c55.a = r[0] * mnoznik(level);
        c55.b = r[1] * mnoznik(level);
        c55.c = r[2] * mnoznik(level);
        c55.d = r[3] * mnoznik(level);
        c55.ab = c55.a + c55.b;
        c55.cd = c55.c + c55.d;
        c55.ac = c55.a + c55.c;
        c55.bd = c55.b + c55.d;
        string plus = "+";
        c55.abSign = plus;
        c55.cdSign = plus;
        c55.acSign = plus;
        c55.bdSign = plus;
    }
}
