using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Plays the game as the start does: its levels, its typed commands, its frames. The engine is static: one test at a time.
public abstract class Play {
	StringWriter output = new StringWriter ();

	protected Play () {
		Console.SetOut (output);
		PlayerPrefs.DeleteAll ();
		GoogleIAB.owned.Clear ();
		Input.held = false;
		Input.touches.Clear ();
		Input.acceleration = new Vector3 ();
	}

	// A launch is a new process: GameManager is made anew, PlayerPrefs are kept.
	protected void Launch (RuntimePlatform platform = RuntimePlatform.WindowsEditor) {
		typeof (GameManager).GetField ("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		Program.Launch (platform);
		Do ("wait 0.03");
	}

	// The city, level 1, with the game started unless asked otherwise.
	protected void City (RuntimePlatform platform = RuntimePlatform.WindowsEditor, bool start = true) {
		Launch (platform);
		Application.LoadLevel (1);
		Do ("wait 0.03", "wait 0.03");
		if (start)
			Do ("send isGameStarted true");
	}

	protected static void Do (params string[] lines) {
		foreach (var l in lines)
			Program.Do (l);
	}

	protected static GameObject Get (string name) {
		return Engine.objects.First (o => o.name == name);
	}

	protected static Vector3 At (string name) {
		return Get (name).transform.position;
	}

	protected static WheelCollider Wheel (int i) {
		return Get ("Wheel" + i).GetComponent<WheelCollider> ();
	}

	// What was printed since the last call.
	protected string Take () {
		var s = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return s;
	}
}
