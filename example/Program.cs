/*
 * Hosts the game as a console loop. Launch fixes the culture and platform, hands Levels.Build to
 * the engine and loads the menu. After that, each input line is one command: it sets Input state,
 * sends a message to active objects, moves or prints an object, or advances time in 1/30 s frames.
 * Command errors are printed and the loop goes on; it ends at end of input or once
 * Application.Quit sets Engine.quit.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The start: does Unity's part. Builds the levels, runs frames of 1/30 s and feeds the player's typed input.
public static class Program {
	const float frame = 1 / 30f;

	public static void Main (string[] args) {
		Launch (args.Length > 0 ? (RuntimePlatform)Enum.Parse (typeof (RuntimePlatform), args [0]) : RuntimePlatform.WindowsEditor);
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Do (line);
	}

	public static void Launch (RuntimePlatform platform) {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Application.platform = platform;
		Engine.quit = false;
		Engine.build = Levels.Build;
		Engine.Load (0);
	}

	// One typed command: wait, send, down, up, touch, key, tilt, move or show.
	public static void Do (string line) {
		var w = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (w.Length == 0 ? "" : w [0]) {
			case "":
				break;
			case "wait":
				// Runs whole frames until under 0.001 s is left, so float drift adds no extra
				// frame: wait 0.1 leaves 0.1, 0.067, 0.033, then about 0, giving three frames, and
				// wait 0.03 gives one.
				for (float t = F (w [1]); t > 0.001f && !Engine.quit; t -= frame)
					Engine.Frame (frame);
				break;
			case "send":
				object arg = w.Length > 2 ? Arg (w [2]) : null;
				// A snapshot, because handlers may create objects or load a level, and both change
				// Engine.objects during the loop.
				foreach (var o in Engine.objects.Where (o => o.activeSelf).ToList ())
					o.SendMessage (w [1], arg);
				break;
			case "down":
			case "up":
				// Only the held state changes; GetMouseButtonDown and Up compare it with the
				// previous frame, so a frame must pass before scripts see the edge.
				Input.mousePosition = new Vector3 (F (w [1]), F (w [2]), 0);
				Input.held = w [0] == "down";
				break;
			case "touch":
				Input.touches.Clear ();
				Input.touches.Add (new Touch { position = new Vector2 (F (w [1]), F (w [2])), phase = (TouchPhase)Enum.Parse (typeof (TouchPhase), w [3]) });
				break;
			case "key":
				Input.keys.Add ((KeyCode)Enum.Parse (typeof (KeyCode), w [1]));
				break;
			case "tilt":
				Input.acceleration = new Vector3 (F (w [1]), 0, 0);
				break;
			case "move":
				// First throws when no object has the name, and the catch below prints it;
				// inactive objects are found too.
				Named (w [1]).transform.position = new Vector3 (F (w [2]), F (w [3]), F (w [4]));
				break;
			case "show":
				Show (Named (w [1]));
				break;
			default:
				Console.WriteLine ("unknown command: " + w [0]);
				break;
			}
		} catch (Exception e) {
			Console.WriteLine ("cannot " + line + ": " + e.Message);
		}
	}

	static float F (string s) {
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	static object Arg (string s) {
		int i;
		bool b;
		if (int.TryParse (s, out i))
			return i;
		if (bool.TryParse (s, out b))
			return b;
		return F (s);
	}

	static GameObject Named (string name) {
		return Engine.objects.First (o => o.name == name);
	}

	static void Show (GameObject o) {
		var t = o.transform;
		Console.WriteLine (o.name + (o.activeSelf ? " active" : " inactive") + " position " + t.position + " angles " + t.eulerAngles + " scale " + t.localScale);
		const BindingFlags own = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
		foreach (var c in o.GetComponents<Component> ()) {
			if (c is Transform)
				continue;
			var s = "  " + c.GetType ().Name;
			foreach (var f in c.GetType ().GetFields (own))
				s += " " + f.Name + "=" + f.GetValue (c);
			foreach (var p in c.GetType ().GetProperties (own))
				s += " " + p.Name + "=" + p.GetValue (c);
			Console.WriteLine (s);
		}
	}
}
