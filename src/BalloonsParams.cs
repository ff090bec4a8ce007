using UnityEngine;

/// <summary>
/// The prize effects of the play screen: rising balloons at the end of a round, and bursts of
/// confetti or fireworks. Burst pieces fly out from a point and go back to their emitter.
/// </summary>
public class BalloonsParams : MonoBehaviour {

	public int balloonsCount = 12;
	public Emitter balloons;
	public Emitter confetti;
	public Emitter fireworks;
	public int confettiCount = 10;
	/// <summary>
	/// How far burst pieces fly (times the rate) and for how long.
	/// </summary>
	public float burstDistance = 150;
	public float burstTime = 1;

	public void StartBalloons() {
		BalloonsTool.StartBalloons(this, Vector3.up, balloons);
	}

	public void ClearAndStop() {
		balloons.ClearAndStop();
		confetti.ClearAndStop();
		fireworks.ClearAndStop();
	}

	public void AllBackToPool() {
		balloons.AllBackToPool();
		confetti.AllBackToPool();
		fireworks.AllBackToPool();
	}

	/// <summary>
	/// Confetti pieces take random sprites of the confetti emitter.
	/// </summary>
	public void ConfettiFromSprite(Vector3 position, float rate) {
		Burst(confetti, position, null, confettiCount, rate);
	}

	/// <summary>
	/// The pieces take the sprite of go.
	/// </summary>
	public void FireworkFromSprite(GameObject go, float rate, int count) {
		Burst(fireworks, go.transform.position, go.GetComponent<SpriteRenderer>().sprite, count, rate);
	}

	public void Fireworks2(Vector3 position, Sprite sprite, int count) {
		Burst(fireworks, position, sprite, count, 1);
	}

	void Burst(Emitter emitter, Vector3 position, Sprite sprite, int count, float rate) {
		for (int i = 0; i < count; i++) {
			EmittedGo piece = sprite == null ? emitter.GetOneWithRandomSprite() : emitter.GetOne();
			if (sprite != null) {
				piece.GetComponent<SpriteRenderer>().sprite = sprite;
			}
			piece.transform.position = new Vector3(position.x, position.y, piece.transform.position.z);
			float angle = Random.Range(0, 2 * Mathf.PI);
			Vector3 way = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * (burstDistance * rate);
			Tweeny.AttachTween(piece.gameObject, false).MoveToWithTime(piece.transform.localPosition + way, burstTime);
		}
	}
}
