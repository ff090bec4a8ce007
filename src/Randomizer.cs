using System.Collections.Generic;

public class Randomizer {

	public static void ShuffleList<T>(ref IList<T> list) {
		for (int i = list.Count - 1; i > 0; i--) {
			int j = UnityEngine.Random.Range(0, i + 1);
			T item = list[i];
			list[i] = list[j];
			list[j] = item;
		}
	}

	/// <summary>
	/// A random int from min to max, both included.
	/// </summary>
	public static int OneInt(int min, int max) {
		return UnityEngine.Random.Range(min, max + 1);
	}

	/// <summary>
	/// count random ints from min to max, both included, with at most maxZeros zeros among them.
	/// </summary>
	public static IList<int> Random(int count, int min, int max, int maxZeros) {
		List<int> result = new List<int>();
		int zeros = 0;
		while (result.Count < count) {
			int r = OneInt(min, max);
			if (r == 0) {
				if (zeros == maxZeros) {
					continue;
				}
				zeros++;
			}
			result.Add(r);
		}
		return result;
	}
}
