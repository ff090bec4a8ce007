// Stand-in for the Unity engine: assets, renderers, text, audio, camera. They keep their values; nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
  public class Material : Object { public Color color = Color.white; }
  public class Sprite : Object { }
  public class AudioClip : Object { }
  public class Font : Object { }
  public class Texture : Object { }
  public class Texture2D : Texture { }
  public class TextAsset : Object {
    public string text { get; }
    public TextAsset(string text) { this.text = text; }
    public override string ToString() { return text; }
  }

  public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

  public class Renderer : Component {
    public bool enabled { get; set; } = true;
    public Material material { get; set; }
    /// <summary>
    /// Both names give the same object here; in Unity, reading material makes a copy for this
    /// renderer.
    /// </summary>
    public Material sharedMaterial { get { return material; } set { material = value; } }
    /// <summary>
    /// True whenever the renderer is on and its object is active; Unity's isVisible depends on
    /// whether any camera sees it.
    /// </summary>
    public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
  }

  public class SpriteRenderer : Renderer {
    public Sprite sprite { get; set; }
    public Color color { get; set; } = Color.white;
  }

  public class LineRenderer : Renderer {
    readonly List<Vector3> points = new List<Vector3>();
    public bool useWorldSpace { get; set; } = true;
    public void SetVertexCount(int count) {
      while (points.Count < count) points.Add(Vector3.zero);
      points.RemoveRange(count, points.Count - count);
    }
    public int positionCount { get { return points.Count; } }
    public void SetPosition(int index, Vector3 position) { points[index] = position; }
    public Vector3 GetPosition(int index) { return points[index]; }
  }

  public class TextMesh : Component {
    public string text { get; set; }
    public float characterSize { get; set; } = 1;
    public int fontSize { get; set; }
    public FontStyle fontStyle { get; set; }
    public Font font { get; set; }
    public Color color { get; set; } = Color.white;
  }

  public class AudioSource : Behaviour {
    public bool mute { get; set; }
    public AudioClip clip { get; set; }
    public bool isPlaying { get; private set; }
    public void Play() { isPlaying = true; }
    public void Stop() { isPlaying = false; }
    public void Pause() { isPlaying = false; }
    public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
    /// <summary>Prints "[sound] clip name" when the source could be heard.</summary>
    public void PlayOneShot(AudioClip clip, float volumeScale) {
      if (clip != null && !mute && enabled && gameObject.activeInHierarchy) Console.WriteLine("[sound] " + clip.name);
    }
  }

  public class Camera : Behaviour {
    public float orthographicSize { get; set; } = 5;
    /// <summary>First enabled camera on an active object tagged "MainCamera".</summary>
    public static Camera main {
      get { return EngineHost.SceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
    }
    float WorldHeight { get { return 2 * orthographicSize; } }
    float WorldWidth { get { return WorldHeight * Screen.width / Screen.height; } }
    /// <summary>Orthographic, unrotated; screen (0,0) is bottom left; z is the distance in front of the camera.</summary>
    public Vector3 ScreenToWorldPoint(Vector3 p) {
      Vector3 c = transform.position;
      return new Vector3(c.x + (p.x / Screen.width - 0.5f) * WorldWidth, c.y + (p.y / Screen.height - 0.5f) * WorldHeight, c.z + p.z);
    }
    public Vector3 WorldToScreenPoint(Vector3 p) {
      Vector3 c = transform.position;
      return new Vector3(((p.x - c.x) / WorldWidth + 0.5f) * Screen.width, ((p.y - c.y) / WorldHeight + 0.5f) * Screen.height, p.z - c.z);
    }
    public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
  }

  public static class Gizmos {
    public static Color color { get; set; }
    public static void DrawSphere(Vector3 center, float radius) { }
  }
}
