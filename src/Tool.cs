using System;
using UnityEngine;

public class Tool<T> where T : Component {

	/// <summary>
	/// The active object of the given type nearest to go; with skipSelf, go's own is left out.
	/// </summary>
	public static T GetNearest(Type type, GameObject go, bool skipSelf) {
		T nearest = null;
		float nearestDistance = float.MaxValue;
		foreach (T candidate in UnityEngine.Object.FindObjectsOfType(type)) {
			if (skipSelf && candidate.gameObject == go) {
				continue;
			}
			float distance = (candidate.transform.position - go.transform.position).magnitude;
			if (distance < nearestDistance) {
				nearestDistance = distance;
				nearest = candidate;
			}
		}
		return nearest;
	}
}
