// Stand-in for the Unity engine: Object.Instantiate, copying an object tree with its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
  static class Cloner {
    /// <summary>A GameObject or Component argument copies its whole tree into the scene; other objects are copied alone.</summary>
    internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
      GameObject src = original as GameObject ?? (original as Component)?.gameObject;
      if (src == null) return original.CloneAsset();
      var map = new Dictionary<Object, Object>();
      GameObject copy = CopyTree(src, null, map);
      copy.name = src.name + "(Clone)";
      copy.transform.localPosition = position ?? src.transform.position;
      copy.transform.localRotation = rotation ?? src.transform.rotation;
      foreach (var pair in map)
        if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, 0);
      EngineHost.AddRoot(copy);
      EngineHost.WakeTree(copy);
      return map[original];
    }

    static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map) {
      var g = new GameObject(src.name, false) { tag = src.tag, active = src.active };
      Transform t = g.transform, st = src.transform;
      map[src] = g;
      map[st] = t;
      t.localPosition = st.localPosition;
      t.localRotation = st.localRotation;
      t.localScale = st.localScale;
      if (parent != null) { t.parentT = parent; parent.children.Add(t); }
      foreach (var c in src.comps) if (!(c is Transform)) map[c] = g.Attach(c.GetType());
      foreach (var ch in st.children) CopyTree(ch.gameObject, t, map);
      return g;
    }

    /// <summary>Engine types copy every field; game types copy what Unity serializes (public, not [NonSerialized] or readonly).</summary>
    static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth) {
      for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType) {
        if (t == typeof(Component) || t == typeof(MonoBehaviour)) continue;
        bool engine = t.Assembly == typeof(Object).Assembly;
        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
          // For game types, private fields marked [SerializeField] are skipped here, though
          // Unity's Instantiate copies them.
          if (!engine && (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !f.IsPublic || !Serialized(f.FieldType))) continue;
          f.SetValue(dst, Map(f.GetValue(src), map, depth));
        }
      }
    }

    static bool Serialized(Type t) {
      // Any struct counts as serialized here, so a struct without [Serializable] is copied too,
      // where Unity's serializer skips it.
      if (t.IsPrimitive || t.IsEnum || t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
      if (t.IsArray) return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
      if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
      return PlainSerializable(t);
    }
    static bool PlainSerializable(Type t) {
      return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");
    }

    /// <summary>References into the copied tree point at the copies; lists, arrays and [Serializable] classes are copied deep.</summary>
    static object Map(object v, Dictionary<Object, Object> map, int depth) {
      switch (v) {
        // A null [Serializable] class field stays null in the copy; Unity's serializer does not
        // keep null for such classes and gives a fresh instance.
        case null: return null;
        case Object o: return map.TryGetValue(o, out var m) ? m : o;
        case Array a: {
          var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
          for (int i = 0; i < a.Length; i++) r.SetValue(Map(a.GetValue(i), map, depth), i);
          return r;
        }
        case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>): {
          var r = (IList)Activator.CreateInstance(v.GetType());
          foreach (var e in l) r.Add(Map(e, map, depth));
          return r;
        }
      }
      if (!PlainSerializable(v.GetType())) return v;
      if (depth >= 10) return null;
      var t = v.GetType();
      object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
        ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
      CopyFields(v, copy, map, depth + 1);
      return copy;
    }
  }
}
