/*
 * Keeps a ranked table of up to three RalvonoHiScore entries, either an all-time table or a
 * today-only table. Each slot is persisted under "v16_"+key+index. On a new score, lower slots are
 * shifted down and the score is inserted in rank order. The slot it lands in is recorded in
 * App.app.ralvono as hiPlace or todayPlace.
 */
using UnityEngine;

public class RalvonoHiScores : MonoBehaviour {

  public static string prefix="v16_";
  public bool isToday;
  public RalvonoHiScore[] hiScores;
  public string key; 
  
  /// <summary>
  /// The stored place limits how many slots are compared: 2 or more uses three slots, 1 uses two, 0
  /// only the top. Example with scores 100, 80, 50 and a new score of 90: slot 2 takes 80, slot 1
  /// takes 90 dated today, and the place becomes 1. A score equal to a slot does not beat it.
  /// Shifting runs bottom-up so no entry is overwritten before it is copied.
  /// </summary>
  public void CheckNewHiScores() {    
    ClearNotTodayHiscores();
    var newScore=App.app.points.GetValueWithValueToAdd();
    var place=isToday ? App.app.ralvono.todayPlace : App.app.ralvono.hiPlace;
    if(place>=2){
      if(newScore>hiScores[0].points.value){
        hiScores[2].SetValue(hiScores[1],KeyPrefix(2));    
        hiScores[1].SetValue(hiScores[0],KeyPrefix(1));        
        hiScores[0].SetValue(newScore,KeyPrefix(0),true);
        SetCurrentPlace(0);
      }else if(newScore>hiScores[1].points.value){
        hiScores[2].SetValue(hiScores[1],KeyPrefix(2));
        hiScores[1].SetValue(newScore,KeyPrefix(1),true);
        SetCurrentPlace(1);
      }else if(newScore>hiScores[2].points.value){
        hiScores[2].SetValue(newScore,KeyPrefix(2),true);
        SetCurrentPlace(2);
      }   
    }else if(place==1){
      if(newScore>hiScores[0].points.value){              
        hiScores[1].SetValue(hiScores[0],KeyPrefix(1));        
        hiScores[0].SetValue(newScore,KeyPrefix(0),true);
        SetCurrentPlace(0);
      }else if(newScore>hiScores[1].points.value){      
        hiScores[1].SetValue(newScore,KeyPrefix(1),true);
        SetCurrentPlace(1);
      }
    }else if(place==0){
      if(newScore>hiScores[0].points.value){        
        hiScores[0].SetValue(newScore,KeyPrefix(0),true);
        SetCurrentPlace(0);
      }
    }
  }

  /// <summary>
  /// Only the today table is cleared. Each entry whose date is not today is reset to 0 and stamped
  /// today, so it is not cleared again the same day.
  /// </summary>
  public void ClearNotTodayHiscores(){
    if(!isToday){
      return;
    }
    for(var i=0; i<this.hiScores.Length; i++){
      if(!hiScores[i].isToday()){
        hiScores[i].SetValue(0,KeyPrefix(i),true);
      }
    }
  }

  void SetCurrentPlace(int place){
    if(this.isToday){
      App.app.ralvono.todayPlace=place;
    }else{
      App.app.ralvono.hiPlace=place;
    }
  }

  string KeyPrefix(int i){
    return prefix+key+i.ToString();
  }
  
  public void Save(){
    for(var i=0; i<hiScores.Length; i++){
      hiScores[i].SaveToPreferences(KeyPrefix(i));
    }
  }

  /// <summary>
  /// Entries not yet in Preferences load as today with 0 points, so a fresh today table needs no
  /// clearing.
  /// </summary>
  public void Load(){
    for(var i=0; i<hiScores.Length; i++){
      hiScores[i].LoadFromPreferences(KeyPrefix(i));
    }
    ClearNotTodayHiscores();
  }

  void Start () {
    Load();
  }
	
  public void Update () {
  }
}
