// Stand-in for the Unity engine: the host driver (not Unity API) that holds the scene, loads scenes and runs frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
  public static class EngineHost {
    /// <summary>Builds the named scene's objects; false = no builder (the scene loads empty).</summary>
    public static Func<string, bool> SceneBuilder;
    public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
    public static string PrefsFile = Path.Combine(AppContext.BaseDirectory, "prefs.txt");
    /// <summary>True while a scene builder runs: Awake is deferred until it returns.</summary>
    public static bool Building { get; private set; }
    /// <summary>Scene root objects in creation order.</summary>
    public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }

    internal static readonly List<GameObject> roots = new List<GameObject>();
    static readonly List<GameObject> prefabs = new List<GameObject>();
    internal static readonly List<Object> toDestroy = new List<Object>();
    static readonly List<MonoBehaviour> toWake = new List<MonoBehaviour>();
    internal static string pendingLevel;

    /// <summary>Destroys everything at once and clears all engine state.</summary>
    public static void Reset() {
      foreach (var g in roots.Concat(prefabs).ToList()) DestroyNow(g);
      prefabs.Clear();
      toDestroy.Clear();
      toWake.Clear();
      pendingLevel = null;
      Building = false;
      Physics.Clear();
      Time.timeScale = 1;
      Time.deltaTime = 0;
      Input.keysDown.Clear();
      Input.mouseDown = false;
      Input.mousePosition = Vector3.zero;
      Application.loadedLevelName = "";
    }

    /// <summary>Destroys the scene objects (prefabs stay), builds the named scene with Awake deferred, then runs Awake.</summary>
    public static void LoadScene(string name) {
      foreach (var g in roots.ToList()) DestroyNow(g);
      toWake.Clear();
      pendingLevel = null;
      Physics.Clear();
      Application.loadedLevelName = name;
      bool built;
      Building = true;
      try { built = SceneBuilder != null && SceneBuilder(name); } finally { Building = false; }
      if (!built) Console.WriteLine("scene " + name + " has no builder: loaded empty");
      var wake = toWake.ToList();
      toWake.Clear();
      Wake(wake);
    }

    /// <summary>One frame: pending Starts, Updates, physics, a pending LoadLevel, end-of-frame destroys; then key presses are cleared.</summary>
    public static void Frame(float dt) {
      Time.deltaTime = dt * Time.timeScale;
      var live = Behaviours().ToList();
      foreach (var b in live) if (Runs(b) && !b.started) { b.started = true; Call(b, "Start"); }
      foreach (var b in live) if (Runs(b) && b.started) Call(b, "Update");
      Physics.Step(Time.deltaTime);
      if (pendingLevel != null) {
        LoadScene(pendingLevel);
        foreach (var b in Behaviours().ToList()) Send(b, "OnLevelWasLoaded", 0);
      }
      while (toDestroy.Count > 0) {
        var o = toDestroy[0];
        toDestroy.RemoveAt(0);
        DestroyNow(o);
      }
      Input.keysDown.Clear();
    }

    /// <summary>Takes the tree out of the scene: it is not found, updated or messaged; Instantiate of it gives a live scene copy.</summary>
    public static void MakePrefab(GameObject go) {
      go.isPrefab = true;
      go.transform.parent = null;
      roots.Remove(go);
      prefabs.Add(go);
    }

    /// <summary>Input.GetKeyDown(name) is true during the next frame ("escape" is KeyCode.Escape).</summary>
    public static void PressKey(string name) { Input.keysDown.Add(name.ToLowerInvariant()); }
    /// <summary>Sets Input.mousePosition and Input.GetMouseButton(0).</summary>
    public static void SetMouse(Vector3 screenPos, bool pressed) { Input.mousePosition = screenPos; Input.mouseDown = pressed; }

    internal static void AddRoot(GameObject g) {
      int i = roots.FindIndex(r => r.GetInstanceID() > g.GetInstanceID());
      roots.Insert(i < 0 ? roots.Count : i, g);
    }
    /// <summary>Every object in the scene (active or not), depth first from the roots.</summary>
    internal static IEnumerable<GameObject> SceneObjects() { return roots.ToArray().SelectMany(r => r.Tree()); }
    static IEnumerable<MonoBehaviour> Behaviours() { return Physics2D.Live<MonoBehaviour>(); }
    static bool Runs(MonoBehaviour b) { return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy && b.gameObject.InScene; }

    /// <summary>Awake for the behaviours of an active scene tree that have not had it (deferred while building).</summary>
    internal static void WakeTree(GameObject g) {
      if (g.InScene) Wake(g.GetComponentsInChildren<MonoBehaviour>());
    }
    internal static void Wake(IEnumerable<Component> list) {
      if (Building) { toWake.AddRange(list.OfType<MonoBehaviour>()); return; }
      foreach (var b in list.OfType<MonoBehaviour>().ToList())
        if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy && b.gameObject.InScene) { b.awoken = true; Call(b, "Awake"); }
    }

    static void DestroyNow(Object o) {
      if (o.destroyed || o is Transform) return;
      if (o is GameObject g) {
        if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform); else roots.Remove(g);
        foreach (var x in g.Tree().ToList()) {
          x.destroyed = true;
          foreach (var c in x.comps) c.destroyed = true;
        }
      } else {
        if (o is Component c) c.gameObject.comps.Remove(c);
        o.destroyed = true;
      }
    }

    /// <summary>Sends a message to every behaviour of the object, enabled or not.</summary>
    internal static void Send(GameObject g, string message, object arg) {
      foreach (var b in g.comps.OfType<MonoBehaviour>().ToList()) Send(b, message, arg);
    }
    static void Send(MonoBehaviour b, string message, object arg) {
      MethodInfo m = Method(b.GetType(), message, arg.GetType());
      m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
    }
    static void Call(MonoBehaviour b, string message) {
      Method(b.GetType(), message, null)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
    /// <summary>The message method by name, public or private, anywhere in the class chain; with no parameter or one that takes arg.</summary>
    static MethodInfo Method(Type type, string name, Type arg) {
      if (methods.TryGetValue((type, name, arg), out var m)) return m;
      for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
        m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && Fits(x.GetParameters(), arg));
      return methods[(type, name, arg)] = m;
    }
    static bool Fits(ParameterInfo[] ps, Type arg) { return ps.Length == 0 || (ps.Length == 1 && arg != null && ps[0].ParameterType.IsAssignableFrom(arg)); }
  }
}
