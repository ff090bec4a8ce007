using UnityEngine;

public class VectorUtil {

	public static bool IsHorizontal(Vector3 v) {
		return Mathf.Abs(v.x) > Mathf.Abs(v.y);
	}

	public static bool IsVertical(Vector3 v) {
		return Mathf.Abs(v.y) > Mathf.Abs(v.x);
	}

	/// <summary>
	/// A cheap distance on the x/y plane: the sum of the x and y gaps.
	/// </summary>
	public static float xyFastDistance(Vector3 a, Vector3 b) {
		return Mathf.Abs(a.x - b.x) + Mathf.Abs(a.y - b.y);
	}

	/// <summary>
	/// The swipe snapped to its dominant axis, of unit length; zero when neither axis dominates.
	/// </summary>
	public static Vector3 SwipDirNormalized(Vector3 swip) {
		if (IsHorizontal(swip)) {
			return swip.x > 0 ? Vector3.right : Vector3.left;
		}
		if (IsVertical(swip)) {
			return swip.y > 0 ? Vector3.up : Vector3.down;
		}
		return Vector3.zero;
	}
}
