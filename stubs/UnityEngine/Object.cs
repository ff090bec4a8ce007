// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
  public class Object {
    static int lastId;
    int id = ++lastId;
    string objName = "";
    internal bool destroyed;

    public string name {
      get { return this is Component c ? c.gameObject.name : objName; }
      set { if (this is Component c) c.gameObject.name = value; else objName = value; }
    }
    public int GetInstanceID() { return id; }
    public override string ToString() { return name + " (" + GetType().FullName + ")"; }

    static bool IsNull(Object o) { return o is null || o.destroyed; }
    public static bool operator ==(Object a, Object b) {
      if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
      return ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public static implicit operator bool(Object o) { return !IsNull(o); }

    public static void Destroy(Object obj) { if (obj) EngineHost.toDestroy.Add(obj); }
    public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null); }
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }
    internal Object CloneAsset() { var o = (Object)MemberwiseClone(); o.id = ++lastId; o.objName = objName + "(Clone)"; return o; }

    public static Object[] FindObjectsOfType(Type type) {
      var found = EngineHost.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.comps).Where(type.IsInstanceOfType).ToList();
      var arr = Array.CreateInstance(type, found.Count);
      for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
      return (Object[])arr;
    }
    public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
    public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
    public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
  }

  public sealed class GameObject : Object {
    internal readonly List<Component> comps = new List<Component>();
    internal bool isPrefab;
    internal bool active = true;
    /// <summary>
    /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is not
    /// defined.
    /// </summary>
    public string tag = "Untagged";

    public GameObject(string name) : this(name, true) { }
    public GameObject() : this("New Game Object") { }
    internal GameObject(string name, bool register) {
      this.name = name;
      var t = new Transform();
      t.go = this;
      comps.Add(t);
      if (register) EngineHost.AddRoot(this);
    }

    public Transform transform { get { return (Transform)comps[0]; } }
    public GameObject gameObject { get { return this; } }
    public bool activeSelf { get { return active; } }
    public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
    /// <summary>
    /// Switching an object off only clears the flag here; unlike Unity, which calls OnDisable on
    /// its enabled behaviours, no message is sent.
    /// </summary>
    public void SetActive(bool value) {
      if (active == value) return;
      active = value;
      if (value) EngineHost.WakeTree(this);
    }
    internal bool InScene { get { var r = transform.root.gameObject; return !r.destroyed && !r.isPrefab; } }

    public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default; }
    public Component GetComponent(Type type) { return comps.FirstOrDefault(type.IsInstanceOfType); }
    public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
    public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Tree(includeInactive).SelectMany(g => g.comps).OfType<T>().ToArray(); }
    public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return Tree(includeInactive).SelectMany(g => g.comps).Where(type.IsInstanceOfType).ToArray(); }
    /// <summary>This object and its descendants, depth first; inactive branches skipped unless asked.</summary>
    internal IEnumerable<GameObject> Tree(bool includeInactive = true) {
      if (!includeInactive && !activeInHierarchy) yield break;
      yield return this;
      foreach (var c in transform.children.ToArray()) foreach (var g in c.gameObject.Tree(includeInactive)) yield return g;
    }

    public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
    public Component AddComponent(Type type) {
      var c = Attach(type);
      if (c is MonoBehaviour && activeInHierarchy && InScene) EngineHost.Wake(new[] { c });
      return c;
    }
    internal Component Attach(Type type) {
      var c = (Component)Activator.CreateInstance(type, true);
      c.go = this;
      comps.Add(c);
      return c;
    }

    public static GameObject Find(string name) { return EngineHost.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
  }

  public class Component : Object {
    internal GameObject go;
    public GameObject gameObject { get { return go; } }
    public Transform transform { get { return go.transform; } }
    public string tag { get { return go.tag; } set { go.tag = value; } }
    public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
    public AudioSource audio { get { return GetComponent<AudioSource>(); } }

    public T GetComponent<T>() { return go.GetComponent<T>(); }
    public Component GetComponent(Type type) { return go.GetComponent(type); }
    public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
    public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
    public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return go.GetComponentsInChildren(type, includeInactive); }
  }

  public class Behaviour : Component {
    /// <summary>
    /// A plain flag in this stub; unlike Unity, changing it sends no OnEnable or OnDisable.
    /// </summary>
    public bool enabled { get; set; } = true;
  }

  public class MonoBehaviour : Behaviour {
    internal bool awoken, started;
  }

  [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
}

namespace UnityEngine.Audio {
  public class AudioMixer : Object { }
}
