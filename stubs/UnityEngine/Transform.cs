// Stand-in for the Unity engine: Transform (hierarchy, local and world position, rotation, scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
  public class Transform : Component, IEnumerable {
    internal Transform parentT;
    internal readonly List<Transform> children = new List<Transform>();
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    /// <summary>Setting it keeps the world position, rotation and scale.</summary>
    public Transform parent {
      get { return parentT; }
      set {
        Transform p = value;
        if (p == parentT) return;
        Vector3 pos = position, scale = lossyScale;
        Quaternion rot = rotation;
        if (parentT != null) parentT.children.Remove(this); else EngineHost.roots.Remove(gameObject);
        // No check stops the parent being this transform or one of its descendants, which Unity
        // refuses.
        parentT = p;
        if (p != null) p.children.Add(this); else EngineHost.AddRoot(gameObject);
        position = pos;
        rotation = rot;
        Vector3 ps = p == null ? Vector3.one : p.lossyScale;
        localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
        if (gameObject.activeInHierarchy) EngineHost.WakeTree(gameObject);
      }
    }
    public Transform root { get { return parentT == null ? this : parentT.root; } }
    public int childCount { get { return children.Count; } }
    public Transform GetChild(int index) { return children[index]; }
    public IEnumerator GetEnumerator() { for (int i = 0; i < childCount; i++) yield return GetChild(i); }

    public Vector3 TransformPoint(Vector3 p) {
      Vector3 q = localPosition + localRotation * Vector3.Scale(localScale, p);
      return parentT == null ? q : parentT.TransformPoint(q);
    }
    public Vector3 InverseTransformPoint(Vector3 p) {
      Vector3 q = Quaternion.Inverse(localRotation) * ((parentT == null ? p : parentT.InverseTransformPoint(p)) - localPosition);
      return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
    }
    public Vector3 position {
      get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
      set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
    }
    public Quaternion rotation {
      get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
      set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
    }
    public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
  }
}
