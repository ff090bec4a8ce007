/*
 * Tags an icon as question or answer, links its partner, caches its EmittedGo.
 */
using UnityEngine;

public class MatchIcon : MonoBehaviour {
	public bool isAnswer = false;
	public MatchIcon answerIcon;
	public EmittedGo emittedGo;
	public void Start () {
		emittedGo =  GetComponent(typeof(EmittedGo)) as EmittedGo;
	}

	internal bool IsOnPaired() {
		return true;
	}
}
