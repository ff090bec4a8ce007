/*
 * Counts emitted and returned items on two scales: per round, which the Emitter clears on
 * ClearAndStop and AllBackToPool, and per play, which only Clear and ClearPlay reset.
 */
using System;

[Serializable]
public class EmitterCounts {

	public int playEmitted;
	public int playBacked;
	public int roundEmitted;
	public int roundBacked;

	internal void Clear() {
		ClearPlay();
		ClearRound();
	}

	internal void ClearPlay() {
		playEmitted = 0;
		playBacked = 0;
	}

	internal void ClearRound() {
		roundEmitted = 0;
		roundBacked = 0;
	}

	internal void IncEmitted() {
		playEmitted++;
		roundEmitted++;
	}

	internal void IncBacked() {
		playBacked++;
		roundBacked++;
	}

	/// <summary>
	/// Needs at least one emission, so a fresh round with 0 of 0 does not count as all back.
	/// </summary>
	public bool AllRoundHasBeenBacked() {
		return this.roundBacked == this.roundEmitted && this.roundEmitted > 0;
	}
}
