using UnityEngine;

/// <summary>
/// A pick-up. When the hero (the object taking the swipes) runs into it during play, a bonus with
/// negative points (a bomb) goes to OnNegativeBonusEnter and any other to OnPositiveBonusMeet.
/// </summary>
public class Bonus : MonoBehaviour {

	public static Bonus lastCollect;

	public float points;
	public float extraTime;
	/// <summary>
	/// Above zero, the bonus counts toward the ones a round needs collected.
	/// </summary>
	public int toCollect;
	public float shouldHaveZ;

	/// <summary>
	/// Active bonuses still to collect.
	/// </summary>
	public static int BonusesCount() {
		int count = 0;
		foreach (Bonus b in FindObjectsOfType<Bonus>()) {
			if (b.toCollect > 0) count++;
		}
		return count;
	}

	void OnCollisionEnter(Collision collision) {
		if (App.app.state != App.State.GameInProgress) return;
		if (collision.collider.GetComponent(typeof(ITouchReceiver)) == null) return;
		// An object on its way out of the round (a tween that removes it) collects nothing.
		foreach (Tweeny t in collision.collider.GetComponentsInChildren<Tweeny>(true)) {
			if (t.gameObject == collision.collider.gameObject && !t.stay) return;
		}
		if (points < 0) {
			App.app.sage.OnNegativeBonusEnter(this);
		} else {
			App.app.sage.OnPositiveBonusMeet(this);
		}
	}
}
