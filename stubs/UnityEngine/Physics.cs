// Stand-in for the Unity engine: axis-aligned box colliders, rigidbodies, ray casts and contact messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
  public class Collider : Component {
    public bool enabled { get; set; } = true;
    public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
  }

  public class BoxCollider : Collider {
    public Vector3 size { get; set; } = Vector3.one;
    public Vector3 center { get; set; }
    /// <summary>
    /// Size is only scaled, not rotated, so a rotated box gives the same extent; Unity's bounds is
    /// the world box that encloses the rotated collider.
    /// </summary>
    public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale))); } }
    internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
  }

  public class Collider2D : Behaviour {
    public bool isTrigger { get; set; }
    public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
  }

  public class BoxCollider2D : Collider2D {
    public Vector2 size { get; set; } = new Vector2(1, 1);
    public Vector2 offset { get; set; }
    public override Bounds bounds {
      get {
        Vector3 s = BoxCollider.Abs(Vector3.Scale(size, transform.lossyScale));
        return new Bounds(transform.TransformPoint(offset), new Vector3(s.x, s.y, 0));
      }
    }
  }

  public class Rigidbody : Component {
    public Vector3 velocity { get; set; }
    public Vector3 angularVelocity { get; set; }
  }

  public class Rigidbody2D : Component {
    public Vector2 velocity { get; set; }
    /// <summary>
    /// The force is added straight to the velocity; Unity scales a force by mass and the physics
    /// step.
    /// </summary>
    public void AddForce(Vector2 force) { velocity += force; }
    /// <summary>
    /// The body moves at once; Unity moves it during the next physics step.
    /// </summary>
    public void MovePosition(Vector2 p) { transform.position = new Vector3(p.x, p.y, transform.position.z); }
  }

  public class Collision {
    public Collider collider { get; }
    public Collision(Collider other) { collider = other; }
  }

  public struct RaycastHit {
    public Collider collider { get; internal set; }
    public Transform transform { get { return collider == null ? null : collider.transform; } }
    public float distance { get; internal set; }
  }

  public static class Physics {
    /// <summary>Every enabled collider of an active object the ray meets, nearest first.</summary>
    public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) {
      var hits = new List<RaycastHit>();
      foreach (var c in Physics2D.Live<Collider>().Where(c => c.enabled)) {
        Bounds b = c.bounds;
        // tmin starts at 0, so a ray whose origin is inside a box hits it at distance 0; Unity
        // does not report colliders that contain the ray's origin.
        float tmin = 0, tmax = float.MaxValue;
        bool miss = false;
        for (int i = 0; i < 3 && !miss; i++) {
          float o = Axis(origin, i), d = Axis(direction, i), lo = Axis(b.min, i), hi = Axis(b.max, i);
          if (Math.Abs(d) < 1e-9f) { miss = o < lo || o > hi; continue; }
          float t1 = (lo - o) / d, t2 = (hi - o) / d;
          tmin = Math.Max(tmin, Math.Min(t1, t2));
          tmax = Math.Min(tmax, Math.Max(t1, t2));
          miss = tmin > tmax;
        }
        if (!miss) hits.Add(new RaycastHit { collider = c, distance = tmin * direction.magnitude });
      }
      return hits.OrderBy(h => h.distance).ToArray();
    }
    public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray.origin, ray.direction); }
    static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

    static HashSet<(Object, Object)> contacts = new HashSet<(Object, Object)>();
    static HashSet<(Object, Object)> triggers = new HashSet<(Object, Object)>();
    internal static void Clear() { contacts.Clear(); triggers.Clear(); }

    /// <summary>One physics step: bodies move by velocity, then new overlaps send OnCollisionEnter / OnTriggerEnter2D.</summary>
    internal static void Step(float dt) {
      var bodies = Physics2D.Live<Rigidbody>().Select(rb => (rb, rb.velocity)).ToList();
      // Bodies move by their velocity alone, with no gravity or drag as Unity's rigidbodies apply
      // by default, and only enter messages follow, never stay or exit.
      foreach (var (rb, v) in bodies) rb.transform.position += v * dt;
      foreach (var rb in Physics2D.Live<Rigidbody2D>()) rb.transform.position += (Vector3)(rb.velocity * dt);

      var cols = Physics2D.Live<Collider>().Where(c => c.enabled).ToList();
      contacts = Contacts(Physics2D.Live<Rigidbody>().Select(r => r.gameObject), cols, (a, b) => a.bounds.Intersects(b.bounds), contacts,
        (a, b) => { EngineHost.Send(a.gameObject, "OnCollisionEnter", new Collision(b)); EngineHost.Send(b.gameObject, "OnCollisionEnter", new Collision(a)); });
      foreach (var (rb, v) in bodies) if (rb.gameObject.activeInHierarchy) PushOut(rb, v);

      var cols2 = Physics2D.Live<Collider2D>().Where(c => c.enabled).ToList();
      triggers = Contacts(Physics2D.Live<Rigidbody2D>().Select(r => r.gameObject), cols2, (a, b) => (a.isTrigger || b.isTrigger) && Physics2D.Overlap(a.bounds, b.bounds), triggers,
        (a, b) => { EngineHost.Send(a.gameObject, "OnTriggerEnter2D", b); EngineHost.Send(b.gameObject, "OnTriggerEnter2D", a); });
    }

    /// <summary>A body does not stay inside a static collider (one without a Rigidbody): it is pushed back out (against the velocity it moved in with) along the axis of least overlap.</summary>
    static void PushOut(Rigidbody rb, Vector3 v) {
      var tree = new HashSet<GameObject>(rb.gameObject.Tree());
      var cols = Physics2D.Live<Collider>().Where(c => c.enabled).ToList();
      foreach (var a in cols.Where(c => tree.Contains(c.gameObject)))
        foreach (var b in cols.Where(c => !tree.Contains(c.gameObject) && c.GetComponent<Rigidbody>() == null)) {
          Bounds p = a.bounds, q = b.bounds;
          if (!p.Intersects(q)) continue;
          float dx = (v.x != 0 ? v.x > 0 : p.center.x < q.center.x) ? q.min.x - p.max.x : q.max.x - p.min.x;
          float dy = (v.y != 0 ? v.y > 0 : p.center.y < q.center.y) ? q.min.y - p.max.y : q.max.y - p.min.y;
          rb.transform.position += Math.Abs(dx) < Math.Abs(dy) ? new Vector3(dx, 0, 0) : new Vector3(0, dy, 0);
        }
    }

    /// <summary>Pairs (a collider of a body's tree, a collider outside it) that touch; enter is called for pairs not in old.</summary>
    static HashSet<(Object, Object)> Contacts<C>(IEnumerable<GameObject> bodies, List<C> cols, Func<C, C, bool> touch,
        HashSet<(Object, Object)> old, Action<C, C> enter) where C : Component {
      var now = new HashSet<(Object, Object)>();
      foreach (var body in bodies.ToList()) {
        var tree = new HashSet<GameObject>(body.Tree());
        foreach (var a in cols.Where(c => tree.Contains(c.gameObject)))
          foreach (var b in cols.Where(c => !tree.Contains(c.gameObject))) {
            if (!touch(a, b)) continue;
            var key = a.GetInstanceID() < b.GetInstanceID() ? ((Object)a, (Object)b) : (b, a);
            if (now.Add(key) && !old.Contains(key)) enter(a, b);
          }
      }
      return now;
    }
  }

  public static class Physics2D {
    /// <summary>The enabled 2D collider of an active object that holds the point (z ignored); the lowest z wins.</summary>
    public static Collider2D OverlapPoint(Vector2 p) {
      return Live<Collider2D>().Where(c => c.enabled && Contains(c.bounds, p)).OrderBy(c => c.transform.position.z).FirstOrDefault();
    }
    static bool Contains(Bounds b, Vector2 p) { return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y; }
    internal static bool Overlap(Bounds a, Bounds b) { return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y; }
    /// <summary>Components of type C on active scene objects.</summary>
    internal static IEnumerable<C> Live<C>() { return EngineHost.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<C>(); }
  }
}
