using UnityEngine;

/// <summary>
/// Keeps the hi-score tables (best and today) in step with App.app.points. The tables sit on the
/// hi-score screen, which is off during play, so they are looked up with inactive objects too.
/// </summary>
public class HiScoresBoss : MonoBehaviour {

	RalvonoHiScores[] Tables() {
		return App.app.rootGo.GetComponentsInChildren<RalvonoHiScores>(true);
	}

	/// <summary>
	/// A new game starts from the saved tables and may enter any of the three places.
	/// </summary>
	public void ResetCurrentPosition() {
		App.app.ralvono.hiPlace = 2;
		App.app.ralvono.todayPlace = 2;
		foreach (RalvonoHiScores table in Tables()) {
			table.Load();
		}
	}

	/// <summary>
	/// Moves the current game's score into the tables as it grows; called during play.
	/// </summary>
	public void CheckHighScores() {
		foreach (RalvonoHiScores table in Tables()) {
			table.CheckNewHiScores();
		}
	}

	public void CheckHighScoresOnEndGame() {
		CheckHighScores();
		foreach (RalvonoHiScores table in Tables()) {
			table.Save();
		}
		DataToUi();
	}

	public void DataToUi() {
		foreach (RalvonoHiScores table in Tables()) {
			table.ClearNotTodayHiscores();
			foreach (RalvonoHiScore entry in table.hiScores) {
				entry.points.DataToUi();
			}
		}
	}
}
