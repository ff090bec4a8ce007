/*
 * Survival-mode rules on top of the shared game loop. The camera moves to the first hero found
 * that is not the one just removed, or to the default object if there is none. A level finishes
 * only once the board holds no active hero.
 */
using UnityEngine;

public class AppSurvival : Game
{
	// after each event (one, small subobjet was delived to exit) overengineered
	public override void SetNextCameraParent(GameObject defaultGo, GameObject forbiddenGo) {
		Hero[] heroes = Object.FindObjectsOfType<Hero>();
		foreach(Component hero	in heroes) {
			if(hero.gameObject.Equals(forbiddenGo)) {
				continue;
			}
			Debug.Log("Camera.main.transform.parent " + hero.name +  " forbiddenGo: " + forbiddenGo.name);
			Go.StickCamera(hero);
			return;
		}
		Go.StickCamera(defaultGo.transform);
	}

	public override void CheckLevelState() {
		level.state = Level.State.playing;
		
		GameObject board = GameObject.Find("board");
		Component[] heroes = board.GetComponentsInChildren<Hero>(false);

		// Any active hero under the board keeps the level playing. Once none are left, the level
		// is completed if at least one delivery to the exit was counted, and stays playing
		// otherwise.
		if(heroes.Length > 0) {
			Debug.Log("heroes.Counts: " + heroes.Length);
			return;
		}

		if(Exit.delivered > 0)
			level.state = Level.State.completed;
		if (Exit.delivered == 0)
			level.state = Level.State.playing;
	}

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
