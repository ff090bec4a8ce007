using UnityEngine;

/// <summary>
/// Static helpers over GameObjects. Parents are found by name with GameObject.Find, so only active
/// objects can be parents; a name that is not found leaves the object at the scene root.
/// </summary>
public class Go {

	public enum HorizontalVertical { Horizontal, Vertical }

	/// <summary>
	/// The copy keeps the prefab's local position, now under the named parent.
	/// </summary>
	public static GameObject InstantiateFromPrefab(GameObject prefab, string parentName) {
		return AddToScene(prefab, prefab.transform.localPosition, parentName);
	}

	public static GameObject AddToScene(GameObject prefab, Vector3 localPosition, string parentName) {
		GameObject go = Object.Instantiate(prefab);
		go.transform.parent = FindTransform(parentName);
		go.transform.localPosition = localPosition;
		return go;
	}

	public static void DestroyGameObject(GameObject go) {
		Object.Destroy(go);
	}

	static Transform FindTransform(string name) {
		GameObject parent = GameObject.Find(name);
		return parent == null ? null : parent.transform;
	}

	/// <summary>
	/// Keeps the world position, as Unity's transform.parent does.
	/// </summary>
	public static void SetParentGameObject(GameObject go, string parentName) {
		go.transform.parent = FindTransform(parentName);
	}

	public static void SetParent(Component c, string parentName) {
		SetParentGameObject(c.gameObject, parentName);
	}

	/// <summary>
	/// Parents and puts the object at the parent's origin.
	/// </summary>
	public static void SetParentAtZero(GameObject go, string parentName) {
		SetParentGameObject(go, parentName);
		go.transform.localPosition = Vector3.zero;
	}

	public static void SetParentGameObjectAtZero(GameObject go, string parentName) {
		SetParentAtZero(go, parentName);
	}

	public static void SetLocalXY(GameObject go, float x, float y) {
		go.transform.localPosition = new Vector3(x, y, go.transform.localPosition.z);
	}

	public static void SetXY(GameObject go, Vector3 xy) {
		go.transform.position = new Vector3(xy.x, xy.y, go.transform.position.z);
	}

	public static void SetZ(GameObject go, float z) {
		Vector3 p = go.transform.position;
		go.transform.position = new Vector3(p.x, p.y, z);
	}

	public static void SetLocalZ(GameObject go, float z) {
		Vector3 p = go.transform.localPosition;
		go.transform.localPosition = new Vector3(p.x, p.y, z);
	}

	/// <summary>
	/// With naturalRotation the hero turns around z to face dir (right is 0 degrees); otherwise its
	/// rotation is left alone.
	/// </summary>
	public static void SetHeroRotation(GameObject go, Vector3 dir, bool naturalRotation) {
		if (naturalRotation) {
			go.transform.rotation = Quaternion.Euler(0, 0, (float)System.Math.Atan2(dir.y, dir.x) * Mathf.Rad2Deg);
		}
	}

	/// <summary>
	/// Distance from p to the segment between a and b.
	/// </summary>
	public static float DistancePointLine(Vector3 p, Vector3 a, Vector3 b) {
		Vector3 ab = b - a;
		float t = ab.sqrMagnitude == 0 ? 0 : Vector3.Dot(p - a, ab) / ab.sqrMagnitude;
		t = t < 0 ? 0 : (t > 1 ? 1 : t);
		return (a + ab * t - p).magnitude;
	}

	public static void SetActive(GameObject go, bool active) {
		go.SetActive(active);
	}

	/// <summary>
	/// Switches the renderers of the object and all its children, inactive ones included.
	/// </summary>
	public static void SetVisible(GameObject go, bool visible) {
		foreach (Renderer r in go.GetComponentsInChildren<Renderer>(true)) {
			r.enabled = visible;
		}
	}

	public static void SetAlpha(GameObject go, float alpha) {
		Tint(go, new Color(0, 0, 0, alpha), true);
	}

	public static void SetColor(GameObject go, Color color) {
		Tint(go, color, false);
	}

	/// <summary>
	/// Colours the object's sprite, else its text, else its renderer's material.
	/// </summary>
	static void Tint(GameObject go, Color color, bool alphaOnly) {
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
		TextMesh text = go.GetComponent<TextMesh>();
		Renderer renderer = go.GetComponent<Renderer>();
		if (sprite != null) {
			sprite.color = Mix(sprite.color, color, alphaOnly);
		} else if (text != null) {
			text.color = Mix(text.color, color, alphaOnly);
		} else if (renderer != null && renderer.material != null) {
			renderer.material.color = Mix(renderer.material.color, color, alphaOnly);
		}
	}

	static Color Mix(Color old, Color color, bool alphaOnly) {
		if (alphaOnly) {
			old.a = color.a;
			return old;
		}
		return color;
	}

	/// <summary>
	/// Applies to every TextMesh of the object and its children, inactive ones included.
	/// </summary>
	public static void SetFont(GameObject go, Font font, FontStyle style, float characterSize) {
		foreach (TextMesh text in go.GetComponentsInChildren<TextMesh>(true)) {
			text.font = font;
			text.fontStyle = style;
			text.characterSize = characterSize;
		}
	}

	public static void SetCollidorEnable(GameObject go, bool enabled) {
		Collider collider = go.GetComponent<Collider>();
		if (collider != null) {
			collider.enabled = enabled;
		}
		Collider2D collider2D = go.GetComponent<Collider2D>();
		if (collider2D != null) {
			collider2D.enabled = enabled;
		}
	}

	public static void SetComponentEnable(Behaviour behaviour, bool enabled) {
		behaviour.enabled = enabled;
	}

	/// <summary>
	/// The Emitter of the named active object, or null when there is none.
	/// </summary>
	public static Emitter Find(string name) {
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<Emitter>();
	}

	/// <summary>
	/// Puts the main camera under the target, centred on it and at its own depth, so it follows it.
	/// </summary>
	public static void StickCamera(Component target) {
		Transform camera = Camera.main.transform;
		camera.parent = target.transform;
		camera.localPosition = new Vector3(0, 0, camera.localPosition.z);
	}
}
