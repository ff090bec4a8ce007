// The host's scene builders: each builds the objects, components and values that a game's code
// looks up in its Unity scene, with blank placeholder sprites, sounds and materials.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes {

	/// <summary>A builder a game, by the name given to the host.</summary>
	public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action> {
		{"match", BuildMatch},
		{"blocks", BuildBlocks},
		{"hungryball", BuildHungryBall},
		{"maze", BuildMaze},
		{"riddler", BuildRiddler},
		{"add", BuildAdd},
		{"multiplication", BuildMultiplication},
		{"readclock", BuildReadClock},
		{"lessons", BuildLessons},
		{"wordsearch", BuildWordSearch},
		{"gedi", BuildGedi},
		{"gediLevelsEntrances", BuildGediLevelsEntrances},
		{"gediTitle", BuildGediTitle},
	};

	/// <summary>The second word given to the host, for builders that take one.</summary>
	public static string Arg;

	/// <summary>Builds the named game's scene and runs its first frame.</summary>
	public static void Start(string game, string arg = null) {
		Arg = arg;
		EngineHost.Reset();
		EngineHost.SceneBuilder = name => {
			Action build;
			if (!Builders.TryGetValue(name, out build)) {
				return false;
			}
			build();
			return true;
		};
		EngineHost.LoadScene(game);
		EngineHost.Frame(Program.FrameTime);
	}

	// ---- small makers ----

	public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>An object kept out of the scene, to be instantiated by the game.</summary>
	public static GameObject Prefab(string name) {
		GameObject go = new GameObject(name);
		EngineHost.MakePrefab(go);
		return go;
	}

	public static Sprite Sprite(string name) {
		return new Sprite { name = name };
	}

	public static List<Sprite> Sprites(string name, int count) {
		var list = new List<Sprite>();
		for (int i = 0; i < count; i++) {
			list.Add(Sprite(name + i));
		}
		return list;
	}

	public static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	public static SpriteRenderer Sprited(GameObject go, string sprite) {
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		r.sprite = Sprite(sprite);
		r.color = Color.white;
		return r;
	}

	public static TextMesh Text(GameObject go, string text) {
		TextMesh t = go.AddComponent<TextMesh>();
		t.text = text;
		t.characterSize = 1;
		return t;
	}

	public static BoxCollider2D Box2D(GameObject go, float w, float h) {
		BoxCollider2D c = go.AddComponent<BoxCollider2D>();
		c.size = new Vector2(w, h);
		return c;
	}

	public static BoxCollider Box3D(GameObject go, float w, float h) {
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = new Vector3(w, h, 10);
		return c;
	}

	/// <summary>A tappable button: its tap goes through Game.i() to App.OnTouchUp.</summary>
	public static Touchable Button(string name, GameObject parent, string tapEvent, float x, float y, string text = null) {
		GameObject go = Make(name, parent, x, y);
		Box2D(go, 120, 60);
		if (text != null) {
			Text(go, text);
		}
		Touchable t = go.AddComponent<Touchable>();
		t.isTapable = true;
		t.tapEvent = tapEvent;
		t.tapEventV1 = "";
		return t;
	}

	public static Counter MakeCounter(string name, GameObject parent, float value, Counter.TickingMode mode, App.State workingState, string action = "") {
		Counter c = Make(name, parent).AddComponent<Counter>();
		c.counterName = name;
		c.initialValue = value;
		c.value = value;
		c.initialTickingMode = mode;
		c.tickingMode = Counter.TickingMode.None;
		c.workingState = workingState;
		c.actionOnElapsed = action;
		c.addingTime = 1;
		return c;
	}

	/// <summary>A label that shows a counter's value.</summary>
	public static CounterListener Label(string name, GameObject parent, Counter counter, float x, float y) {
		GameObject go = Make(name, parent, x, y);
		Text(go, "");
		CounterListener l = go.AddComponent<CounterListener>();
		l.counter = counter;
		l.textMeshMask = "";
		l.normalColor = Color.white;
		l.highlightingColor = Color.white;
		return l;
	}

	public static OneScreen Screen(string name, GameObject parent, float x) {
		OneScreen s = Make(name, parent, x, 0).AddComponent<OneScreen>();
		s.screenName = name;
		return s;
	}

	/// <summary>An emitter of a prefab's copies under parentName, with blank sprite sets.</summary>
	public static Emitter MakeEmitter(string name, GameObject parent, GameObject prefab, string parentName, params List<Sprite>[] spriteSets) {
		Emitter e = Make(name, parent).AddComponent<Emitter>();
		e.prefab = prefab;
		e.parentName = parentName;
		e.counts = new EmitterCounts();
		e.eventOnBackAll = "";
		e.maxParticles = 100;
		e.spritesPrefabs = new List<SpriteSet>();
		foreach (List<Sprite> set in spriteSets) {
			e.spritesPrefabs.Add(new SpriteSet { sprites = set });
		}
		return e;
	}
}
