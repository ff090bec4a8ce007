using System;
using UnityEngine;

/// <summary>
/// The game's motion effects, all done with Tweeny.
/// </summary>
public class Fxy {

	public static float fxTime = 0.3f;

	/// <summary>
	/// Grows the object from nothing to its current scale.
	/// </summary>
	public static void ThrowIn(GameObject go) {
		Tweeny.AttachTween(go, true).MoveToWithTime(go.transform.localPosition, fxTime);
		go.transform.localScale = Vector3.zero;
	}

	/// <summary>
	/// Slides the object into its current place from the given offset.
	/// </summary>
	public static void ThrowIn(GameObject go, Vector3 from) {
		Tweeny.AttachTween(go, true).MoveToWithTime(go.transform.localPosition, fxTime);
		go.transform.localPosition += from;
	}

	/// <summary>
	/// A fast throw out destroys the object at once; otherwise it shrinks away first.
	/// </summary>
	public static void ThrowOut(GameObject go, bool fastDestroy) {
		if (fastDestroy) {
			Go.DestroyGameObject(go);
		} else {
			JustThrowOut(go);
		}
	}

	public static void ThrowOut(EmittedGo emittedGo) {
		JustThrowOut(emittedGo.gameObject);
	}

	/// <summary>
	/// Shrinks the object away, then it goes back to its emitter or is destroyed.
	/// </summary>
	public static void JustThrowOut(GameObject go) {
		Tweeny tween = Tweeny.AttachTween(go, false);
		tween.targetScale = Vector3.zero;
		tween.timeLeft = fxTime;
	}

	public static void MoveTo(GameObject go, Vector3 localTarget, float time) {
		Tweeny.AttachTween(go, true).MoveToWithTime(localTarget, time);
	}

	public static Tweeny MoveInMaze(GameObject go, Vector3 localTarget, Action onEnd, float speed) {
		Tweeny tween = Tweeny.AttachTween(go, true);
		tween.onEnd = onEnd;
		tween.MoveAgainTo(localTarget, speed);
		return tween;
	}

	/// <summary>
	/// Throws out every shown view of the given component type (menu tiles).
	/// </summary>
	public static void OutCurrentTestSetViews(Type viewType) {
		foreach (Component view in UnityEngine.Object.FindObjectsOfType(viewType)) {
			JustThrowOut(view.gameObject);
		}
	}

	/// <summary>
	/// Copies the prefab under the parent at the local position, names it and tags its lifetime.
	/// </summary>
	public static GameObject AddToArena(SageGo.LiveLevel liveLevel, GameObject prefab, string name, Vector3 localPosition, string parentName) {
		GameObject go = Go.AddToScene(prefab, localPosition, parentName);
		go.name = name;
		SageGo.MarkAsSageGo(go, liveLevel);
		return go;
	}

	/// <summary>
	/// One wall segment of the round: the prefab placed at the local position with the given scale.
	/// </summary>
	public static void CreateLine(GameObject prefab, string parentName, Vector3 localPosition, Vector3 localScale, string name) {
		AddToArena(SageGo.LiveLevel.Round, prefab, name, localPosition, parentName).transform.localScale = localScale;
	}

	public static GameObject ThrowInRoundSageGo(string parentName, GameObject prefab, Vector3 localPosition) {
		GameObject go = AddToArena(SageGo.LiveLevel.Round, prefab, prefab.name, localPosition, parentName);
		ThrowIn(go);
		return go;
	}
}
