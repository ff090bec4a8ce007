// The host: does Unity's part for one game. It builds the game's scene objects (Scenes.cs and a
// builder a game), runs frames and reads typed player actions from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {

	public const float FrameTime = 1f / 30f;

	public static int Main(string[] args) {
		if (args.Length == 0 || !Scenes.Builders.ContainsKey(args[0])) {
			Console.WriteLine("usage: dotnet run --project host -- GAME [ARG]; games: " + string.Join(", ", Scenes.Builders.Keys));
			return 2;
		}
		Scenes.Start(args[0], args.Length > 1 ? args[1] : null);
		Console.WriteLine("actions: tap NAME | drag NAME TARGET | swipe NAME up|down|left|right | key escape | wait SECONDS | show | quit");
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim() == "quit") {
				break;
			}
			try {
				Console.WriteLine(Act(line));
			} catch (Exception e) {
				Console.WriteLine("error: " + e);
			}
		}
		return 0;
	}

	/// <summary>One typed action; returns what the host says about it.</summary>
	public static string Act(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return "";
		}
		switch (w[0]) {
			case "tap":
				Touch(Point(w[1]), Point(w[1]));
				return "tapped " + w[1];
			case "drag":
				Touch(Point(w[1]), Point(w[2]));
				return "dragged " + w[1] + " to " + w[2];
			case "swipe":
				Vector3 from = Point(w[1]);
				Vector3 dir = w[2] == "up" ? Vector3.up : w[2] == "down" ? Vector3.down : w[2] == "left" ? Vector3.left : Vector3.right;
				Touch(from, from + dir * 150, 1);
				return "swiped " + w[1] + " " + w[2];
			case "key":
				EngineHost.PressKey(w[1]);
				Run(FrameTime);
				return "pressed " + w[1];
			case "wait":
				Run(float.Parse(w[1], CultureInfo.InvariantCulture));
				return "waited " + w[1] + " s";
			case "show":
				return Show();
		}
		return "unknown action: " + w[0];
	}

	public static void Run(float seconds) {
		for (float t = 0; t < seconds; t += FrameTime) {
			EngineHost.Frame(FrameTime);
		}
	}

	/// <summary>The screen point of the named active object; NAME@N is the N-th active one of that name.</summary>
	static Vector3 Point(string name) {
		string[] n = name.Split('@');
		GameObject go = n.Length < 2 ? GameObject.Find(name) : EngineHost.Roots.SelectMany(r => r.GetComponentsInChildren<Transform>())
			.Select(t => t.gameObject).Where(g => g.name == n[0]).ElementAtOrDefault(int.Parse(n[1]) - 1);
		if (go == null) {
			throw new ArgumentException("no active object named " + name);
		}
		return Camera.main.WorldToScreenPoint(go.transform.position);
	}

	/// <summary>
	/// A finger as a mouse press at the screen point, moved in steps to the end point, held there
	/// for hold seconds and lifted, so that the game's TouchInput turns it into a tap, drag or swipe.
	/// </summary>
	static void Touch(Vector3 from, Vector3 to, float hold = 0) {
		const int steps = 6;
		for (int i = 0; i <= steps; i++) {
			EngineHost.SetMouse(Vector3.Lerp(from, to, (float)i / steps), true);
			EngineHost.Frame(FrameTime);
		}
		Run(hold);
		EngineHost.SetMouse(to, false);
		Run(0.5f);
	}

	public static string Show() {
		var s = new System.Text.StringBuilder();
		foreach (GameObject root in EngineHost.Roots.ToList()) {
			Show(root, 0, s);
		}
		return s.ToString().TrimEnd();
	}

	static void Show(GameObject go, int depth, System.Text.StringBuilder s) {
		if (!go.activeSelf) {
			return;
		}
		Vector3 p = go.transform.position;
		s.Append(new string(' ', depth * 2)).Append(go.name).Append(string.Format(CultureInfo.InvariantCulture, " ({0:0.#}, {1:0.#})", p.x, p.y));
		TextMesh text = go.GetComponent<TextMesh>();
		if (text != null && !string.IsNullOrEmpty(text.text)) {
			s.Append(" text=\"").Append(text.text).Append('"');
		}
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
		if (sprite != null && sprite.sprite != null) {
			s.Append(" sprite=").Append(sprite.sprite.name);
			if (sprite.color != Color.white) {
				s.Append(string.Format(CultureInfo.InvariantCulture, " color=({0:0.##},{1:0.##},{2:0.##},{3:0.##})", sprite.color.r, sprite.color.g, sprite.color.b, sprite.color.a));
			}
		}
		Counter counter = go.GetComponent<Counter>();
		if (counter != null) {
			s.Append(string.Format(CultureInfo.InvariantCulture, " counter {0}={1:0.##}", counter.counterName, counter.value));
		}
		s.AppendLine();
		foreach (Transform child in go.transform) {
			Show(child.gameObject, depth + 1, s);
		}
	}
}
