/*
 * Drives a quiz game: it loads a tree of test sets, shows each level of the tree as a menu of
 * tiles, and when a test is chosen it builds a 4 × 4 board of pooled question tiles whose answers
 * change the score. Init and CreateSageGameObjects fetch the pooled emitters. Those two methods
 * and Start each load the root set named by skin.rootTestSetId and open its menu. Taps arrive
 * through OnTap and are routed by the touchable's tapEvent string to menu navigation, starting a
 * test, opening a question or checking an answer. The fields currentTestSet, currentTest,
 * currentQuestionView and toAnswer carry the game between these calls, and the Escape key walks
 * back through the same states.
 */
using UnityEngine;
using ralvono;
using System;

public class MathForKidsSage : Sage
{
    /// <summary>
    /// Edge length passed to TableLayoutManager.SetPosition for each board tile in
    /// CreateRoundPieces.
    /// </summary>
    public static float coverTileSize = 100;
    /// <summary>
    /// Column count for both menu grids; the row count follows from CalculateRows, so 5 tiles fill
    /// a row of 3 and a row of 2.
    /// </summary>
    public static int columns = 3;

    public MathForKidsSageSkin skin;
    public Emitter questionViewsEmitter;
    public Emitter testSetViewsEmitter;
    public Emitter testViewsEmitter;
    public Emitter answersViewsEmitter;
    public Emitter toyViewsEmitter;

    public TestSet currentTestSet;
    public ralvono.Test currentTest;
    public ralvono.QuestionView currentQuestionView;
    public RandomList<Sprite> puzzleBackgroundSprites;
    /// <summary>
    /// Questions left on the current board: it is set to 16 when a board is built and lowered once
    /// per question on that question's first answer, and IsRoundCompleted reports true once it
    /// reaches zero or below.
    /// </summary>
    public int toAnswer;

    /// <summary>
    /// Marker that ShowQuestion moves onto whichever question tile it opens; it is created once, in
    /// Init.
    /// </summary>
    private GameObject questionViewHighlighter;
    /// <summary>
    /// Menu tile sizes: the larger pair lays out test-set tiles and the smaller pair lays out test
    /// tiles.
    /// </summary>
    float menuOneWidth = 280.0f;
    float menuOneHeight = 230.0f;
    float menuOneWidthSmaller = 230.0f;
    float menuOneHeightSmaller = 150.0f;

    /// <summary>
    /// Builds an answer with the fixed id "id-x", ord "1" and no toy sprites; whether it counts as
    /// correct depends only on points, where "0" means wrong.
    /// </summary>
    public static ralvono.Answer Answer(ralvono.Question question, string content, string points)
    {
        return new ralvono.Answer { id = "id-x", question = question, ord = "1", content = content, points = points, toy1 = null, toy2 = null };
    }

    internal static TestSet GetTestSet(string testSetId)
    {
        // The "polishOrtography" id is built in code; every other id is read through XmlFiller.
        if ("polishOrtography".Equals(testSetId))
        {
            return ralvono.PolishOrtographyTool.DynamicTestSet(testSetId);
        }

        return XmlFiller.CreateTestSet(testSetId);
    }

    public void Start()
    {
        // Loading and showing the menu happen only in play mode.
        if (Application.isPlaying == false) return;

        currentTestSet = GetTestSet(skin.rootTestSetId);
        ShowMenuFor(currentTestSet);
    }

    public static MathForKidsSage GetSage()
    {
        // Returns null when the app's current sage is another Sage subclass, because the as cast
        // does not throw.
        return App.app.sage as MathForKidsSage;
    }

    public override bool IsRoundCompleted()
    {
        return toAnswer <= 0;
    }

    public override bool LevelSuccessed()
    {
        // This sage never reports a level as passed.
        return false;
    }

    public override void Init()
    {
        base.Init();
        // Emitters must be fetched before ShowMenuFor runs, because ShowMenuFor takes its tiles
        // from them.
        InitEmittersPointers();

        currentTestSet = GetTestSet(skin.rootTestSetId);
        ShowMenuFor(currentTestSet);

        // The highlighter is instantiated from the skin prefab and parented under the
        // playLeftColumn object, where ShowQuestion later moves it.
        questionViewHighlighter = Instantiate(skin.questionViewHighlighter2);
        SageGo.MarkAsSageGo(questionViewHighlighter, SageGo.LiveLevel.Sage);
        Go.SetParentGameObject(questionViewHighlighter, "playLeftColumn");
    }

    public override void CreateSageGameObjects()
    {
        base.CreateSageGameObjects();
        InitEmittersPointers();
        InitToysSprites();

        currentTestSet = GetTestSet(skin.rootTestSetId);
        ShowMenuFor(currentTestSet);
    }

    public void InitEmittersPointers()
    {
        // A non-null testSetViewsEmitter marks the pointers as already fetched, so repeat calls
        // from Init and CreateSageGameObjects do nothing.
        if (testSetViewsEmitter != null) return;

        questionViewsEmitter = GetEmitter("QuestionViewsEmitter", 10);
        testSetViewsEmitter = GetEmitter("TestSetViewsEmitter", 0);
        testViewsEmitter = GetEmitter("TestViewsEmitter", 6);
        answersViewsEmitter = GetEmitter("AnswerViewsEmitter", 6);
        toyViewsEmitter = GetEmitter("ToysEmitter", 20);

        questionViewsEmitter = GetEmitter("QuestionViewsEmitter", 32);
    }

    public Emitter GetEmitter(string goName, int poolSize)
    {
        // GameObject.Find returns null for a missing name, so a scene without the named object
        // fails here with a NullReferenceException.
        Emitter emitter = GameObject.Find(goName).GetComponent<Emitter>();
        emitter.PreparePool(poolSize);
        return emitter;
    }

    void InitToysSprites()
    {
        // Toy sprites are reloaded on every call, while the shuffled background list is built only
        // once.
        toyViewsEmitter.ensureReloadSprites();

        if (puzzleBackgroundSprites != null) return;

        puzzleBackgroundSprites = new RandomList<Sprite>();
        foreach (Sprite s in skin.backgroundPuzzleSprites)
        {
            puzzleBackgroundSprites.Add(s);
        }
        puzzleBackgroundSprites.Shuffle();
    }



    internal override void OnEscapeKeyDown()
    {
        // Escape walks back one step: a running game pauses, a paused game resumes and returns to
        // the menu, the shop returns to the menu, a sub-menu goes to its parent set, and the root
        // menu quits the app.
        if (App.app.state == App.State.GameInProgress || App.app.state == App.State.GameFxTransition)
        {
            ShowPauseToResume();
        }
        else if (App.app.state == App.State.GamePaused)
        {
            ResumeFromPause();
            ShowMenuFor(currentTestSet);
        }
        else if (OneScreen.os.screenName.Equals(OneScreen.screenShopName))
        {
            ShowMenuFor(currentTestSet);
        }
        else if (currentTestSet.parent != null)
        {
            ShowMenuFor(currentTestSet.parent);
        }
        else
        {
            Application.Quit();
        }
    }

    public override void OnTap(Touchable touchable)
    {
        // Routes by the tapEvent string set on the tapped Touchable; any event not listed here
        // goes to the base Sage.
        if ("testSet".Equals(touchable.tapEvent))
        {
            TestSetView testSetView = touchable.gameObject.GetComponent<TestSetView>();
            ShowMenuFor(testSetView.testSet);
        }
        else if ("test".Equals(touchable.tapEvent))
        {
            TestView testView = touchable.gameObject.GetComponent<TestView>();
            // Tests marked Soon ignore the tap, full-version-only tests open the shop, and all
            // other tests start.
            if (testView.test.Soon() == true)
            {
            }
            else if (testView.test.FullVersionOnly() == true)
            {
                OneScreen.ShowShop();
            }
            else
            {
                ShowTest(testView.test);
            }
        }
        else if ("question".Equals(touchable.tapEvent))
        {
            ralvono.QuestionView questionView = touchable.gameObject.GetComponent<ralvono.QuestionView>();
            ShowQuestion(questionView);
        }
        else if ("answerView".Equals(touchable.tapEvent))
        {
            OnAnswerClick(touchable);
        }
        else if ("toyView".Equals(touchable.tapEvent))
        {
            // Tapping a toy only plays the confetti fireworks at its position.
            balloonsParams.Fireworks2(touchable.gameObject.transform.position, skin.answerCorrectConfetti, 5);
        }
        else if ("showFullAdd".Equals(touchable.tapEvent))
        {
            LogToButton("showFullAd");
            LogToButton("showFullAd2, enabled:  " + AdmobAd.Instance().IsAdEnabled()); 
        }
        else
        {
            base.OnTap(touchable);
        }
    }

    public static void LogToButton(string s)
    {
    }

    public override void CheckHiScores()
    {
        // Nothing is saved while the menu is shown, because ShowMenuFor clears currentTest.
        if (currentTest == null) return;

        currentTest.SaveHiScores(App.app.points.RealValue());
    }

    void OnAnswerClick(Touchable touchable)
    {
        ralvono.AnswerView answerView = touchable.gameObject.GetComponent<ralvono.AnswerView>();

        // Each answer tile can be clicked once: a view without an answer, or one whose answer has
        // left the untouched state, ignores further taps.
        if (answerView == null) return;
        if (answerView.answer == null) return;
        if (answerView.answer.state != ralvono.Answer.State.untouched) return;

        // Only the first click on a question changes the score and toAnswer; later clicks give
        // only sound and colour. Example: a wrong pick followed by a right one gives −20 points
        // and one decrement, and the question stays marked incorrect.
        bool firstAnswer = currentQuestionView.state == ralvono.QuestionView.State.unanswerred;
        if (answerView.answer.IsCorrect())
        {
            App.PlayOneShot(App.app.ralvono.sounds.correctAnswer);
            answerView.SetState(ralvono.Answer.State.correct);
            balloonsParams.Fireworks2(answerView.gameObject.transform.position, skin.answerCorrectConfetti, 8);

            if (firstAnswer)
            {
                App.app.points.SetValueToAdd(10, false);
                // The high score is saved on every first-try correct answer, not only when the
                // board ends.
                currentTest.SaveHiScores(App.app.points.RealValue());
                currentQuestionView.SetState(ralvono.QuestionView.State.correct);
                toAnswer--;
                CheckRoundState();
            }
        }
        else
        {
            App.PlayOneShot(App.app.ralvono.sounds.incorrectAnswer);
            answerView.SetState(ralvono.Answer.State.incorrect);
            if (firstAnswer)
            {
                App.app.points.SetValueToAdd(-20, false);
                currentQuestionView.SetState(ralvono.QuestionView.State.incorrect);
                toAnswer--;
                CheckRoundState();
            }
        }

        // A question with a question-mark slot has that slot filled by any correct answer clicked,
        // even after a wrong first try.
        if (currentQuestionView.questionMarkAnswerView != null && answerView.answer.IsCorrect())
        {
            currentQuestionView.userAnswer = answerView.answer;
            currentQuestionView.questionMarkAnswerView.SetAnswer(answerView.answer);
        }
    }

    void ShowQuestion(ralvono.QuestionView qv)
    {
        // Outside a running game, taps on question tiles do nothing.
        if (App.app.state != App.State.GameInProgress) return;

        Touchable.ReleaseAllSwips();

        if (currentQuestionView != null) currentQuestionView.Hide();
        currentQuestionView = qv;

        // The highlighter takes the tile's x and y, with z forced to 0.
        Go.SetXY(questionViewHighlighter, new Vector3(currentQuestionView.transform.position.x, currentQuestionView.transform.position.y, 0));

        currentQuestionView.Show(this);
    }

    void ShowTest(ralvono.Test test)
    {
        currentTest = test;
        // The first substring of sageParams that matches picks the content builder, so a test
        // whose params hold both markers is built as dynamic.
        if (test.sageParams.Contains("mode=dynamic"))
        {
            RalvonoMathForKidsSage.CreateTest(currentTest);
        }
        else if (test.sageParams.Contains("PolishOrtography"))
        {
            ralvono.PolishOrtographyTool.CreateTest(currentTest);
        }
        else
        {
            XmlFiller.ReadTestFromXmlNode(currentTest);
        }
        OneScreen.SetCameraAtScreen(OneScreen.screenPlay);

        App.app.points.Restart();
        // The state is set before the board is built because ShowQuestion, called at the end of
        // CreateRoundPieces, returns early unless the state is GameInProgress.
        App.app.state = App.State.GameInProgress;

        RecreateRoundPieces(0, true, true);
    }

    public bool IsClock()
    {
        return "learningClockTime".Equals(skin.rootTestSetId);
    }

    public override void CreateRoundPieces(int level)
    {
        // Without an active test, for example while the menu is shown, no board is built.
        if (currentTest == null) return;

        InitToysSprites();
        // Each board gets a random background from the list built by InitToysSprites;
        // GameObject.Find needs a puzzleImage object in the scene.
        GameObject.Find("puzzleImage").GetComponent<SpriteRenderer>().sprite = puzzleBackgroundSprites.Random();

        // All pooled tiles are returned first, so the previous board's tiles are reused rather
        // than stacked.
        questionViewsEmitter.AllBackToPool();

        answersViewsEmitter.AllBackToPool();
        toyViewsEmitter.AllBackToPool();

        Vector2 columnsRows = new Vector2(4, 4);

        StatementSet ss = currentTest.GetStatementSet();
        // This must equal the tile count, 4 × 4 = 16, for IsRoundCompleted to fire once every
        // question has its first answer.
        toAnswer = 16;
        ralvono.QuestionView firstQ = null;

        int index = -1;

        // x is the outer loop, so index 0 is tile (0,0), the tile opened at the end.
        for (int x = 0; x < columnsRows.x; x++)
        {
            for (int y = 0; y < columnsRows.y; y++)
            {
                index++;
                GameObject questionViewGo = questionViewsEmitter.GetOne().gameObject;
                Go.SetCollidorEnable(questionViewGo, true);
                Go.SetParentGameObject(questionViewGo, "puzzles");
                TableLayoutManager.SetPosition(questionViewGo, x, y, (int)columnsRows.x, (int)columnsRows.y, coverTileSize);
                ralvono.QuestionView questionView = questionViewGo.GetComponent<ralvono.QuestionView>();
                // A pooled view may still hold the previous board's user answer, so it is cleared
                // before the new question is set.
                questionView.userAnswer = null;
                questionView.SetQuestionAndAddAnswers(this, ss);
                questionView.SetState(ralvono.QuestionView.State.unanswerred);
                if (index == 0)
                {
                    firstQ = questionView;
                }
            }
        }

        ShowQuestion(firstQ);
    }

    /// <summary>
    /// Ceiling division for count of at least 1, e.g. 7 items in 3 columns gives (6/3)+1 = 3 rows;
    /// 0 items gives 1 row because of integer division toward zero.
    /// </summary>
    public static int CalculateRows(int columns, int count)
    {
        return ((count - 1) / columns) + 1;
    }

    public void ShowMenuFor(TestSet testSet)
    {
        if (testSet == null) return;

        Time.timeScale = 1;
        OneScreen.SetCameraAtScreen(App.screenTitleName);
        App.app.state = App.State.GameWaitToStart;
        App.app.timer.tickingMode = Counter.TickingMode.Paused;

        Fxy.OutCurrentTestSetViews(typeof(TestSetView));
        Fxy.OutCurrentTestSetViews(typeof(TestView));
        // Clearing currentTest stops CheckHiScores and CreateRoundPieces from acting on a test
        // while the menu is open.
        currentTest = null;
        currentTestSet = testSet;
        // A set that has both subsets and tests lays out both kinds of tile under menuTiles, each
        // in its own grid.
        if (testSet.subsets.Count > 0)
        {
            ShowMenuFromSubsets(testSet);
        }
        if (testSet.tests.Count > 0)
        {
            ShowMenuFromTests(testSet);
        }
    }

    private void ShowMenuFromSubsets(TestSet testSet)
    {
        int setCols = columns;
        int setRows = CalculateRows(setCols, testSet.subsets.Count);
        int index = -1;
        foreach (TestSet ss in testSet.subsets)
        {
            index++;
            GameObject testSetViewGo = testSetViewsEmitter.GetOne().gameObject;
            Go.SetParentGameObject(testSetViewGo, "menuTiles");
            // Tiles fill rows from left to right: with 3 columns, index 4 goes to x = 1, y = 1,
            // and 4 subsets need CalculateRows(3, 4) = 2 rows.
            int y = index / setCols;
            int x = index % setCols;
            TableLayoutManager.SetPosition2(testSetViewGo, x, y, setCols, setRows, menuOneWidth, menuOneHeight);
            TestSetView testSetView = testSetViewGo.GetComponent<TestSetView>();
            testSetView.SetTestSet(ss);
            Fxy.ThrowIn(testSetViewGo);
        }
    }

    private void ShowMenuFromTests(TestSet testSet)
    {
        int setCols = columns;
        int setRows = CalculateRows(setCols, testSet.tests.Count);
        int index = -1;
        foreach (ralvono.Test t in testSet.tests)
        {
            index++;
            GameObject testViewGo = testViewsEmitter.GetOne().gameObject;
            Go.SetParentGameObject(testViewGo, "menuTiles");
            int y = index / setCols;
            int x = index % setCols;
            // Test tiles use the smaller 230 × 150 size.
            TableLayoutManager.SetPosition2(testViewGo, x, y, setCols, setRows, menuOneWidthSmaller, menuOneHeightSmaller);
            TestView testView = testViewGo.GetComponent<TestView>();
            testView.SetTest(t);
            Fxy.ThrowIn(testViewGo);
        }
    }

    public override void GoToMenu(Touchable touchable)
    {
        Time.timeScale = 1;
        // Returns to the menu of the set that currentTestSet points to.
        ShowMenuFor(currentTestSet);
    }


    internal override void OnPurchaseFullVersion()
    {
        // The true argument includes inactive TestViews, so hidden tiles are revalidated too; if
        // the shop screen is showing, the menu is then reopened.
        foreach (TestView tv in App.app.rootGo.GetComponentsInChildren<TestView>(true))
        {
            tv.Validate();
        }
        if (OneScreen.os.screenName.Equals(OneScreen.screenShopName))
        {
            ShowMenuFor(currentTestSet);
        }
    }

    public override void OnRemovePurchase()
    {
        // Without the includeInactive argument, only active TestViews are revalidated here.
        foreach (TestView tv in App.app.rootGo.GetComponentsInChildren<TestView>())
        {
            tv.Validate();
        }
    }
}
