/*
 * Holds one high-score entry: a Counter value and the day it was set as a "yyyy-MM-dd" string.
 * Each change is saved at once to Preferences under keyPrefix+"_date" and keyPrefix+"_points". The
 * same prefix must be used for loading and saving.
 */
using UnityEngine;
using System;

[Serializable]
public class RalvonoHiScore {

  public static string datePatt="yyyy-MM-dd";

  public Counter points;
  public String date;

  /// <summary>
  /// Copies another entry, keeping that entry's original date rather than stamping today.
  /// </summary>
  public void SetValue(RalvonoHiScore newHiScore, string keyPrefix){
    date=newHiScore.date;
    SetValue(newHiScore.points.value,keyPrefix, false);
  }

  public void SetValue(float points, string keyPrefix, bool setToday){
    if(setToday){
      date=todayAsString();
    }
    this.points.SetValue(points);
    SaveToPreferences(keyPrefix);
  }

  public bool isToday(){
    return date.Equals(todayAsString());
  }

  public void LoadFromPreferences(string keyPrefix){
    // A missing entry loads as today's date with 0 points.
    this.date=Preferences.GetString(keyPrefix+"_date",todayAsString());
    points.SetValue(Preferences.GetFloat(keyPrefix+"_points",0));
  }

  public static string todayAsString(){
    return DateTime.Now.ToString(datePatt);
  }

  public void SaveToPreferences(string keyPrefix){
    Preferences.SetString(keyPrefix+"_date",date);
    Preferences.SetFloat(keyPrefix+"_points",points.value);    
  }
}
