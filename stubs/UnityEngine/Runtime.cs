// Stand-in for the Unity engine: Input, Time, Screen, Application, Debug, Resources, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
  public enum KeyCode { None, Escape }
  public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
  public enum RuntimePlatform { IPhonePlayer, Android, LinuxPlayer }

  public struct Touch {
    public int fingerId;
    public TouchPhase phase;
    public Vector2 position;
  }

  public static class Input {
    internal static readonly HashSet<string> keysDown = new HashSet<string>();
    internal static bool mouseDown;
    public static Vector3 mousePosition { get; internal set; }
    public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
    public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString().ToLowerInvariant()); }
    /// <summary>Only the left button (0) is fed by the host.</summary>
    public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
    public static int touchCount { get { return 0; } }
    public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
  }

  public static class Time {
    public static float deltaTime { get; internal set; }
    public static float timeScale { get; set; } = 1;
  }

  public static class Screen {
    public static int width { get; } = 1280;
    public static int height { get; } = 800;
  }

  public static class Application {
    public static bool isPlaying { get { return true; } }
    /// <summary>Never the editor: editor mode would grant the full version and skip the billing handlers.</summary>
    public static bool isEditor { get { return false; } }
    /// <summary>Settable by the host (not in Unity).</summary>
    public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
    public static string loadedLevelName { get; internal set; } = "";
    /// <summary>The scene is rebuilt at the end of the current frame.</summary>
    public static void LoadLevel(string name) { EngineHost.pendingLevel = name; }
    public static void Quit() { Console.WriteLine("[Application.Quit]"); }
    public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
  }

  public static class Debug {
    public static void Log(object message) { Console.WriteLine(message); }
  }

  public static class Resources {
    /// <summary>A TextAsset read from EngineHost.ResourcesFolder; null when there is no such text file.</summary>
    public static Object Load(string path) {
      foreach (var ext in new[] { ".txt", ".xml", ".tmx", "" }) {
        string f = Path.Combine(EngineHost.ResourcesFolder, path + ext);
        if (File.Exists(f)) return new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) };
      }
      return null;
    }
  }

  /// <summary>Kept in EngineHost.PrefsFile (JSON, values typed by an "i:", "f:" or "s:" prefix), written on every change.</summary>
  public static class PlayerPrefs {
    static Dictionary<string, string> Read() {
      return File.Exists(EngineHost.PrefsFile) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(EngineHost.PrefsFile)) : new Dictionary<string, string>();
    }
    static void Write(Action<Dictionary<string, string>> change) {
      var d = Read();
      change(d);
      File.WriteAllText(EngineHost.PrefsFile, JsonSerializer.Serialize(d));
    }
    static string Get(string key, string type) { return Read().TryGetValue(key, out var v) && v.StartsWith(type) ? v.Substring(2) : null; }
    public static int GetInt(string key, int defaultValue = 0) { var v = Get(key, "i:"); return v == null ? defaultValue : int.Parse(v); }
    public static float GetFloat(string key, float defaultValue = 0) { var v = Get(key, "f:"); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
    public static string GetString(string key, string defaultValue = "") { return Get(key, "s:") ?? defaultValue; }
    public static void SetInt(string key, int value) { Write(d => d[key] = "i:" + value); }
    public static void SetFloat(string key, float value) { Write(d => d[key] = "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
    public static void SetString(string key, string value) { Write(d => d[key] = "s:" + value); }
  }
}
