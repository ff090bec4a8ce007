using System.Collections.Generic;

/// <summary>
/// A list that hands out random items without repeating one until all have been used (or until
/// Reincarnate); then it starts over.
/// </summary>
public class RandomList<T> : List<T> {

	public T lastUsed;
	List<T> used = new List<T>();

	public new int Count() {
		return base.Count;
	}

	public void Shuffle() {
		IList<T> list = this;
		Randomizer.ShuffleList(ref list);
	}

	public T Random() {
		return Pick(false, default(T));
	}

	/// <summary>
	/// A random item other than the given one.
	/// </summary>
	public T RandomBut(T but) {
		return Pick(true, but);
	}

	T Pick(bool skip, T but) {
		List<T> left = FindAll(item => !used.Contains(item) && !(skip && Equals(item, but)));
		if (left.Count == 0) {
			used.Clear();
			left = FindAll(item => !(skip && Equals(item, but)));
		}
		lastUsed = left[UnityEngine.Random.Range(0, left.Count)];
		used.Add(lastUsed);
		return lastUsed;
	}

	/// <summary>
	/// Makes every item available again.
	/// </summary>
	public void Reincarnate(bool withShuffle) {
		used.Clear();
		if (withShuffle) {
			Shuffle();
		}
	}

	public void AddFromList(IEnumerable<T> items) {
		AddRange(items);
	}
}
