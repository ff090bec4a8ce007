/*
 * Provides the abstract base for a game mode ("sage") that runs the level and round cycle on top
 * of the shared App.app state, timer, points and level-switch counter. ActivateSage and
 * OnStartLevel go through RecreateRoundPieces, which clears round objects and lets the subclass
 * build new ones. CheckRoundState detects completion. OnRoundComplete then plays a balloon prize
 * or starts the level-switch countdown; the balloon path reaches the countdown later through
 * OnEmitterMessage. The class also handles taps, the Escape key, pausing by moving the camera
 * off-screen with timeScale 0, and game over.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

    public abstract class Sage : MonoBehaviour {

      public static string sageStuffGoName="sageStuff";
      public static float arenaWidth=1200;
      public static float arenaHeight=640;

      public bool fastRoundChange = false;
      public SageSkin sageSkin;
      [HideInInspector] public BalloonsParams balloonsParams;
      public SageEmitters sageEmitters;
      public int currentLevel;
      public SageDeployment deployment;
      public List<string> extras;
    
      public SagePrefabs sagePrefabs;
      public SageColors sageColors;
      public List<Box> boxes;

      /// <summary>
      /// Read only by the "playAgain" tap, which restores it, so that path always returns to
      /// GameInProgress.
      /// </summary>
      private App.State beforePauseState=App.State.GameInProgress;
      public float infoScreenSpriteGap=50;
      /// <summary>
      /// Set by ShowPauseToResume and restored by ResumeFromPause.
      /// </summary>
      private App.State befourePauseState;
      /// <summary>
      /// Pause overlay created by ShowPauseToResume and destroyed by HidePauseScreen or GoToMenu.
      /// </summary>
      GameObject pauseScreen;
      /// <summary>
      /// Feature lines shown by Localizator through the "#feature0" to "#feature4" keys.
      /// </summary>
      public List<string> fullVersionItems;

      public EventTrigger eventTrigger;
      public HiScoresBoss hiScoreBoss;

    /// <summary>
    /// Localizator uses Polish only when this is "pl".
    /// </summary>
    public string language="en";

      public virtual MazeGrid GetMazeGrid(){
        return null;
      }

      public void OnNewGame(){        
        if(this.hiScoreBoss){
          this.hiScoreBoss.ResetCurrentPosition();
        }
      }

      public virtual void OnStartLevel() {      
        ShowLevelScreen();
        // Fast destroy is allowed only for level 0 on the first level iteration, and only when
        // fastRoundChange is on.
        bool isFirstLevelNewGame=currentLevel==0 && App.app.ralvono.levelIteration==1;
        RecreateRoundPieces(currentLevel, isFirstLevelNewGame && fastRoundChange, true);
      }

      public void ShowLevelScreen () {
        App.app.state=App.State.GameInProgress;      
        App.app.GetComponent<AudioSource>().PlayOneShot(App.app.sage.sageSkin.sounds.levelStarted);       
        OneScreen.SetCameraAtScreen(OneScreen.screenPlay);
        GuiWatchDog.lastSize=Vector3.zero;
      }

      /// <summary>
      /// With the full version the work area sits at y 32 and the AfterCenterWorkArea hook runs.
      /// Otherwise it sits at y 80. The scene must contain an object named "workArea".
      /// </summary>
      public void SetWorkAreaYPositionBasedIfBannerExists(){
        GameObject workArea=GameObject.Find("workArea");
        if(InAppManager.FastCheckFullVersion()){
          workArea.transform.localPosition=new Vector3(workArea.transform.localPosition.x, 32,workArea.transform.localPosition.z);
          AfterCenterWorkArea();
        }else{
          workArea.transform.localPosition=new Vector3(workArea.transform.localPosition.x, 80,workArea.transform.localPosition.z);      
        }
      }

      public virtual void AfterCenterWorkArea(){

      }

      /// <summary>
      /// Counts, across every active AnswerBox in the scene, those still in the waitForAnswer
      /// state.
      /// </summary>
      public static int UnansweredAnswerBoxes(){
        int notAnsweredBox=0;
        foreach(AnswerBox answerBox in UnityEngine.Object.FindObjectsOfType<AnswerBox>()){
          if(answerBox.state==AnswerBox.State.waitForAnswer){
            notAnsweredBox++;
          }
        }
        return notAnsweredBox;
      }

      public  float  GetBonusPoints(){      
        return 20;
      }
      public  float  GetPenaltyPoints(){      
        return -40;
      }      

      /// <summary>
      /// The list starts with ";", so a single digit is found at index 1 or more: "5" is found at
      /// 11. An empty string or ";" gives index 0 and returns false.
      /// </summary>
      public static bool IsDigit(string s){ 
        return ";0;1;2;3;4;5;6;7;8;9;".IndexOf(s)>0;
      }

      public virtual bool IsAnswerValue(String s) {
        return true;
      }

      public virtual int LevelsCount(){
        return 999999;
      }

      public virtual void CreateRoundPieces(int level) {

      }

      /// <summary>
      /// Round objects are cleared first, then every Sage-level object under the app root is thrown
      /// out.
      /// </summary>
      public  virtual void DeactivateSage () {
        ClearRoundGameObjects(true);        
        SageGo.DestroySageGameObjects();      
      }

      public int LevelOrd(){
        return currentLevel+1;
      }

      /// <summary>
      /// fastRoundChange forces fast destruction whatever the caller passed.
      /// </summary>
      public virtual void ClearRoundGameObjects(bool fastDestroy){      
        fastDestroy=fastDestroy || fastRoundChange;
        SageGo.ThroughtOutRoundGos(fastDestroy);              
      }

      /// <summary>
      /// Order matters: emitters are found again and balloons are stopped before old round objects
      /// go back to their pools, so balloons still out do not end a cleared balloon round.
      /// </summary>
      public void RecreateRoundPieces(int level, bool fastDestroy, bool changeScreenToPlay=true) {
        if(changeScreenToPlay){
          OneScreen.SetCameraAtScreen(OneScreen.screenPlay);          
        }        
        sageEmitters.FindGos();
        if(this.balloonsParams != null){        
          this.balloonsParams.ClearAndStop();
        }        
        ClearRoundGameObjects(fastDestroy);
        CreateRoundPieces(level);
        // Shown again because OnRoundComplete hides it while balloons play.
        SetBackButtonVisible(true);
      } 

      public static void SetBackButtonVisible(bool visible){
        GameObject backButton=GameObject.Find("backButton");        
        if(backButton!=null){
          Go.SetVisible(backButton, visible);
        }
      }

      /// <summary>
      /// balloonsParams stays null when the scene has no BalloonsParams; the balloon prize and
      /// confetti are then skipped.
      /// </summary>
      public virtual void CreateSageGameObjects () {         
          boxes=new List<Box>();      
          this.balloonsParams=GameObject.FindObjectOfType<BalloonsParams>();
      }
      
      public abstract bool IsRoundCompleted();
      public abstract bool LevelSuccessed();      

      /// <summary>
      /// The state guard makes completion fire once per round, because OnRoundComplete moves the
      /// state to GameFxTransition. High scores are checked on every call made during play.
      /// </summary>
      public void CheckRoundState(){
        if(App.app.state!=App.State.GameInProgress){
          return;
        }
        App.app.CheckHighScores();
        if(IsRoundCompleted()){          
          OnRoundComplete();
        }
      }

      public virtual bool BalloonsPrize(){
        return true;
      }

      /// <summary>
      /// The timer is topped up and stopped before the transition. With balloons available and
      /// BalloonsPrize true, the level switch waits for the balloon end event. Otherwise the
      /// countdown starts at once.
      /// </summary>
      public  void OnRoundComplete(){
        App.app.timer.AddToMaximum();
        App.app.timer.tickingMode=Counter.TickingMode.None;
        App.PlayOneShot(sagePrefabs.roundComplete);
        App.app.state=App.State.GameFxTransition;
        if(this.balloonsParams!=null && BalloonsPrize()){
          this.balloonsParams.StartBalloons();
          SetBackButtonVisible(false);
        }else{        
          StartLevelSwitchingDirectly();
        }        
      }

      public virtual void OnEmitterMessage(Emitter emitter){
        // Only the balloons-ended event is handled: an interstitial may be shown, then the
        // level-switch countdown starts.
        if(BalloonsTool.ballonsEndEvent.Equals(emitter.eventOnBackAll)){                    
          AdsTool.ShowInterstatialIfAllows();
          StartLevelSwitchingDirectly();
          return;
        }
      }

      /// <summary>
      /// Any incorrect answer gives a countdown of 0.02 instead of 1.01 on the shared
      /// switchToNextLevel counter.
      /// </summary>
      public  void StartLevelSwitchingDirectly(){        
        if(App.app.ralvono.incorrectAnswers>0){         
            App.app.switchToNextLevel.StartActionCountdown("switchToNextLevel",0.02f);
        }else{
          App.app.switchToNextLevel.StartActionCountdown("switchToNextLevel",1.01f);
        }                
      }

      public virtual void AfterBonusCollected(Bonus b){        
      }

      /// <summary>
      /// By default a negative bonus ends the game.
      /// </summary>
      public virtual void OnNegativeBonusEnter(Bonus b){
        GameOver();
      }
      
      /// <summary>
      /// Outside play mode, sage objects, the answer font and the background material are rebuilt.
      /// In all cases round 0 is recreated with fast destroy.
      /// </summary>
      public virtual void ActivateSage () { 
        sageEmitters.FindGos();
        if(!Application.isPlaying){
          SageGo.DestroySageGameObjects();            
          Go.SetFont(App.app.ralvono.prefabs.answer,sagePrefabs.answerFont, sagePrefabs.answerFontStyle, sagePrefabs.answerCharacterSize);
          CreateSageGameObjects();          

          GameObject backBackGo=GameObject.Find("ScreenBackground2");
          if(backBackGo!=null){
            backBackGo.GetComponent<Renderer>().sharedMaterial=sageSkin.screenBackgroundMaterial;            
          }
        }
        RecreateRoundPieces(0,true,true);
      }

      public virtual void OnTimerElapsed(Counter c){
      }

      /// <summary>
      /// HidePauseScreen restores timeScale. The saved state comes back, and the camera returns to
      /// the play screen from the off-screen spot it was moved to.
      /// </summary>
      public  void ResumeFromPause(){
        HidePauseScreen();
        App.app.state=befourePauseState;
        OneScreen.SetCameraAtScreen(OneScreen.screenPlay);
      }

      /// <summary>
      /// The pause button is parented under the overlay before the overlay is destroyed, so the
      /// button is destroyed with it. pauseScreen must be set.
      /// </summary>
      public  void HidePauseScreen(){        
        Time.timeScale=1;                
        GameObject pauseButton=GameObject.Find("pauseBackButton");          
        pauseButton.transform.parent=this.pauseScreen.transform;        
        Go.DestroyGameObject(this.pauseScreen);
      }

      /// <summary>
      /// The overlay's "#" texts are localized, and the pause button is parked under the camera.
      /// The camera then moves to (1000, 1000) so the play area leaves view, and time is frozen.
      /// The current state is saved before it becomes GamePaused, so ResumeFromPause can restore
      /// it.
      /// </summary>
      public  void ShowPauseToResume(){
        this.pauseScreen=Go.InstantiateFromPrefab(App.app.sage.sageSkin.pauseScreen,"MainCamera");
        foreach(TextMesh t in this.pauseScreen.GetComponentsInChildren<TextMesh>(true)){
          Localizator.CheckTextMesh(t);
        }
        GameObject pauseButton=GameObject.Find("pauseBackButton");
        GameObject backButton=GameObject.Find("backButton");        
        // The back button's offset is taken before the camera moves, so the pause button lands at
        // the same spot on screen.
        Vector3 backPos=backButton.transform.position - Camera.main.transform.position;        
        pauseButton.transform.parent=Camera.main.transform;
        Camera.main.transform.position=new Vector3(1000,1000,Camera.main.transform.position.z);
        pauseButton.transform.localPosition= backPos;        
        Time.timeScale=0;
        this.befourePauseState =  App.app.state;
        App.app.state=App.State.GamePaused;

      }

      /// <summary>
      /// Actors are marked Round level, so the next ThroughtOutRoundGos removes them.
      /// </summary>
      public GameObject AddRoundActor(String name, GameObject prefab, Vector3 localPos){
        return Fxy.AddToArena(SageGo.LiveLevel.Round, prefab, name,localPos,"actors");
      }

      public virtual void OnEvent(GameObject go, string name){
        if("ShowLevelScreen".Equals(name)){
          ShowLevelScreen();
        }
      }
      

      /// <summary>
      /// The "escape" tap returns early. Every other event is matched once, and unknown events are
      /// only logged.
      /// </summary>
      public virtual void OnTap(Touchable touchable){
        if(touchable.IsTapEvent("escape")){
          OnEscapeKeyDown();
          return;
        }else if(touchable.IsTapEvent("pause")){        
            ShowPauseToResume();
        }else if(touchable.IsTapEvent("resumeFromPause")){
          ResumeFromPause();
        }else if("playAgain".Equals(touchable.tapEvent)){
          OneScreen.SetCameraAtScreen(OneScreen.screenPlay);
          App.app.state=beforePauseState;
          Time.timeScale=1;        
        }else if("balloonView".Equals(touchable.tapEvent)){
          // A tapped balloon adds 5 points at once, shows confetti at its position and returns to
          // its emitter.
          App.app.points.AddImmediately(5);
          App.app.CheckHighScores();
          var emittedGo=touchable.gameObject.GetComponent<EmittedGo>();
          float rate=emittedGo.emitter.lives.Count<=1 ? 1 : 1;
          this.balloonsParams.ConfettiFromSprite(touchable.gameObject.transform.position,rate);            
          emittedGo.BackToEmitter();
        }else if("goToHiScores".Equals(touchable.tapEvent)){
          GoToHiScores(touchable);
        }else if("goToMenu".Equals(touchable.tapEvent)){
          GoToMenu(touchable);
        }else{
          Debug.Log("Sage.nie obsluzono tap: "+touchable.tapEvent +" from: "+touchable.name);
        }
      }

      /// <summary>
      /// Time is unfrozen as well, since the menu can be reached from the pause overlay.
      /// </summary>
      public virtual void GoToMenu(Touchable touchable) {
        if(this.pauseScreen!=null){   
          Go.DestroyGameObject(this.pauseScreen);
        }
        Time.timeScale=1;        
        OneScreen.SetCameraAtScreen(App.screenTitleName);        
      }
      
      public virtual void CheckHiScores(){
        if(this.hiScoreBoss==null){
          return;
        }
      }

      /// <summary>
      /// hiScoreBoss must exist here; the UI is filled before the camera moves.
      /// </summary>
      public virtual void  GoToHiScores(Touchable touchable){
          this.hiScoreBoss.DataToUi();          
          OneScreen.SetCameraAtScreen(OneScreen.screenHiScores);
      }

      public virtual void OnDragStep(Swip swip){
      }

      public virtual void OnTouchUp(Swip swip){      
      }

      /// <summary>
      /// The debug keys are checked only on frames when Escape was not pressed.
      /// </summary>
      void Update () {     
        if (Input.GetKeyDown(KeyCode.Escape)) { // back button on android      
            OnEscapeKeyDown();        
        }else{
          DebugSwtichBetweenFullVersion();
        }
      }


    /// <summary>
    /// Editor only: "x" clears the full-version preference and runs the removal hooks, and "s" runs
    /// the purchase path.
    /// </summary>
    public void DebugSwtichBetweenFullVersion () {
      if(UnityEngine.Application.isEditor){        
        if(Input.GetKeyDown("x")){          
          Preferences.SetBool(InAppManager.FULL_VERSION,false);
          App.app.SetFullVersionButtonActive(true);          
          OnRemovePurchase();
          
          Debug.Log("skasowano full version");          
          Emitter.ReloadAllEmittersSprites();
        }else if(Input.GetKeyDown("s")){      
          InAppManager.OnPurchaseFullVersion();    
        }
      }

    }

    public virtual void OnRemovePurchase () {
    }

    /// <summary>
    /// The timer stops and the hi-score screen is shown if there is a HiScoresBoss, otherwise the
    /// title screen. Balloons go back to the pool. The level-switch counter is zeroed and stopped,
    /// so a pending next-level switch does not fire after the game has ended.
    /// </summary>
    public void GameOver () {      
      App.app.GetComponent<AudioSource>().PlayOneShot(App.app.sage.sageSkin.sounds.gameOver);
      App.app.timer.tickingMode=Counter.TickingMode.None;      
      App.app.state=App.State.GameFailed;
      if(this.hiScoreBoss!=null){  
        this.hiScoreBoss.CheckHighScoresOnEndGame();
        OneScreen.SetCameraAtScreen(OneScreen.screenHiScores);
      }else{
        OneScreen.SetCameraAtScreen(App.screenTitleName);
      }
      if(this.balloonsParams!=null){
        this.balloonsParams.AllBackToPool();
      } 
      App.app.switchToNextLevel.value=0;
      App.app.switchToNextLevel.tickingMode=Counter.TickingMode.None;      
    }


    /// <summary>
    /// Escape steps back one level: playing pauses, paused ends the game, the shop or hi-scores
    /// screen returns to the title, and anything else quits. The last two branches need
    /// OneScreen.os to be set.
    /// </summary>
    internal virtual void OnEscapeKeyDown(){
      if(App.app.state==App.State.GameInProgress){            
        ShowPauseToResume();
      }else if(App.app.state==App.State.GamePaused){      
        HidePauseScreen();          
        GameOver();
      }else if(OneScreen.os.screenName.Equals(OneScreen.screenShopName) || OneScreen.os.screenName.Equals(OneScreen.screenHiScores)){      
        OneScreen.SetCameraAtScreen(App.screenTitleName);
      }else{
        Application.Quit();
      }
    }

    /// <summary>
    /// Both components are taken from this GameObject; either may be null, which disables the
    /// features that use it.
    /// </summary>
    public virtual void Init () {
      this.eventTrigger=gameObject.GetComponent<EventTrigger>();
      this.hiScoreBoss=gameObject.GetComponent<HiScoresBoss>();
      if(this.hiScoreBoss!=null){
        this.hiScoreBoss.ResetCurrentPosition();
      }
      AdsTool.LoadInterstatialIfAllows();
    }


    internal virtual void OnPurchaseFullVersion () {
    }

    public virtual void OnDuplicate(GameObject original, Touchable touchable){

    }

    /// <summary>
    /// Points and time are queued rather than added at once; the firework reads the bonus sprite
    /// before it goes back to its emitter (or is destroyed), which comes before the sage's
    /// AfterBonusCollected and the round check so the bonus counts.
    /// </summary>
    public void OnPositiveBonusMeet(Bonus b){      
      b.gameObject.SetActive(false);
      App.app.points.SetValueToAdd(b.points,false);
      App.app.timer.SetValueToAdd(b.extraTime,false);
      Bonus.lastCollect=b;
      // An unassigned or destroyed BalloonsParams tests false, so the firework is skipped.
      if(App.app.sage.balloonsParams){
        App.app.sage.balloonsParams.FireworkFromSprite(b.gameObject,1,5);
      }
      Tweeny.Leave(b.gameObject);
      App.app.sage.AfterBonusCollected(b);      
      App.app.sage.CheckRoundState();      
    }

}
