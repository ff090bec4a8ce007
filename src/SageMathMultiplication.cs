/*
 * Runs a multiplication drill on one diagram box: it fills a Cross55 with four factors a, b, c and
 * d and the products ab, cd, ac and bd, then asks it to create answer boxes. Its prize counter,
 * touch handling and pass rule (more than 100 points per round reached) follow the same pattern as
 * SageAdd, over 10 levels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SageMathMultiplication : Sage
{
    public int k = 2;

    /// <summary>
    /// Points needed per round to pass; SageAdd reads this value too.
    /// </summary>
    public static float mathLevelSuccesedPoints = 100;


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

    public override void CreateSageGameObjects()
    {
        base.CreateSageGameObjects();
        boxes.Add(GameObject.Find("diagram").GetComponent<Box>());
    }

    public override bool LevelSuccessed()
    {
        return App.app.points.value > mathLevelSuccesedPoints * (App.app.round.Int() + 1);
    }

    public override bool IsRoundCompleted()
    {
        return Sage.UnansweredAnswerBoxes() <= 0;
    }

    public override int LevelsCount()
    {
        return 10;
    }

    public override bool IsAnswerValue(string s)
    {
        return Sage.IsDigit(s);
    }

    public override void CreateRoundPieces(int level)
    {
        Cross55 c55 = new Cross55();
        FillParametersMnozenie(c55);
        c55.CreateAnswerBoxes(boxes[0]);
    }

    public void FillParametersMnozenie(Cross55 c55)
    {
        IList<int> r;
        // The range follows the inherited currentLevel rather than the level argument: levels 0
        // and 1 share the same call, and from level 4 on currentLevel itself is passed as the
        // third argument.
        switch (currentLevel)
        {
            case 0:
                r = Randomizer.Random(4, 0, 3, 2);
                break;
            case 1:
                r = Randomizer.Random(4, 0, 3, 2);
                break;
            case 2:
                r = Randomizer.Random(4, 0, 4, 2);
                break;
            case 3:
                r = Randomizer.Random(4, 0, 5, 2);
                break;
            default:
                r = Randomizer.Random(4, 2, currentLevel, 2);
                break;
        }
        c55.a = r[0];
        c55.b = r[1];
        c55.c = r[2];
        c55.d = r[3];
        // Example: a = 2, b = 3, c = 4, d = 5 gives ab = 6, cd = 20, ac = 8 and bd = 15.
        c55.ab = c55.a * c55.b;
        c55.cd = c55.c * c55.d;
        c55.ac = c55.a * c55.c;
        c55.bd = c55.b * c55.d;
        string multiplication = "*";
        c55.abSign = multiplication;
        c55.cdSign = multiplication;
        c55.acSign = multiplication;
        c55.bdSign = multiplication;
    }
}
