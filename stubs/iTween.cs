// Replacement for iTween, the tweening library (no registry serves it): MoveTo and ScaleTo really
// move or scale their target frame by frame along the ease, then send "onComplete" by SendMessage.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType {
		linear,
		easeOutExpo,
		easeOutBounce,
		easeOutElastic,
		easeInOutExpo
	}

	public enum LoopType {
		none,
		pingPong
	}

	Hashtable args;
	bool scale;
	Vector3 from, to;
	float elapsed;

	// Argument names are read without regard to case.
	public static Hashtable Hash (params object[] pairs) {
		var h = new Hashtable (StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < pairs.Length; i += 2)
			h [pairs [i]] = pairs [i + 1];
		return h;
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		Add (target, args, false);
	}

	public static void ScaleTo (GameObject target, Hashtable args) {
		Add (target, args, true);
	}

	// A new tween of the same kind on the target takes the place of the running one.
	static void Add (GameObject target, Hashtable args, bool scale) {
		foreach (var old in target.GetComponents<iTween> ())
			if (old.scale == scale)
				Destroy (old);
		var t = target.AddComponent<iTween> ();
		t.args = args;
		t.scale = scale;
		t.from = t.value;
		var to = args ["position"] is Vector3 ? (Vector3)args ["position"] : t.from;
		t.to = new Vector3 (Axis (args, "x", to.x), Axis (args, "y", to.y), Axis (args, "z", to.z));
	}

	static float Axis (Hashtable args, string key, float keep) {
		return args.ContainsKey (key) ? Convert.ToSingle (args [key]) : keep;
	}

	Vector3 value {
		get { return scale ? transform.localScale : transform.localPosition; }
		set {
			if (scale)
				transform.localScale = value;
			else
				transform.localPosition = value;
		}
	}

	/// <summary>
	/// Reads only time, x, y, z, position, easetype, looptype, oncomplete and oncompletetarget; the
	/// library also honours delay, speed and oncompleteparams, which have no effect here.
	/// </summary>
	void Update () {
		float time = args.ContainsKey ("time") ? Convert.ToSingle (args ["time"]) : 1;
		elapsed = Math.Min (elapsed + Time.deltaTime, time);
		value = from + (to - from) * Ease (elapsed / time);
		if (elapsed < time)
			return;
		if (Equals (args ["looptype"], LoopType.pingPong)) {
			var back = from;
			from = to;
			to = back;
			elapsed = 0;
			return;
		}
		Destroy (this);
		var done = args ["oncomplete"] as string;
		if (!string.IsNullOrEmpty (done))
			((GameObject)(args ["oncompletetarget"] ?? gameObject)).SendMessage (done);
	}

	float Ease (float t) {
		if (t >= 1)
			return 1;
		switch ((EaseType)(args ["easetype"] ?? EaseType.easeOutExpo)) {
		case EaseType.linear:
			return t;
		case EaseType.easeOutBounce:
			const float n = 7.5625f, d = 2.75f;
			if (t < 1 / d)
				return n * t * t;
			if (t < 2 / d)
				return n * (t -= 1.5f / d) * t + 0.75f;
			if (t < 2.5f / d)
				return n * (t -= 2.25f / d) * t + 0.9375f;
			return n * (t -= 2.625f / d) * t + 0.984375f;
		case EaseType.easeOutElastic:
			return (float)(Math.Pow (2, -10 * t) * Math.Sin ((t * 10 - 0.75) * 2 * Math.PI / 3) + 1);
		case EaseType.easeInOutExpo:
			return t < 0.5f ? (float)Math.Pow (2, 20 * t - 10) / 2 : (float)(2 - Math.Pow (2, 10 - 20 * t)) / 2;
		default:
			return (float)(1 - Math.Pow (2, -10 * t));
		}
	}
}
