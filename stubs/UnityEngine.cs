// Stand-in for the Unity engine, the host these scripts run in: only the members the scripts call,
// and the engine's loop of messages, frames and coroutines (Engine, which the host drives).
// No renderer and no physics but bounds; the art is a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class HideInInspector : Attribute {
	}

	public class Object {
		public string name;

		public override string ToString () {
			return name;
		}

		/// <summary>
		/// Takes effect at once and only on components; Unity removes the object at the end of the
		/// frame and destroys a GameObject passed to it, while this stub does nothing with one.
		/// </summary>
		public static void Destroy (Object obj) {
			var c = obj as Component;
			if (c != null)
				c.gameObject.comps.Remove (c);
		}
	}

	public class GameObject : Object {
		internal List<Component> comps = new List<Component> ();
		public bool activeSelf = true;

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Transform transform { get { return GetComponent<Transform> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (o => o.activeSelf && o.name == name);
		}

		/// <summary>
		/// Only sets the flag; Unity also calls OnDisable or OnEnable on the object's behaviours
		/// when this changes.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type type) {
			var c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			c.name = name;
			comps.Add (c);
			var b = c as MonoBehaviour;
			if (b != null) {
				b.Call ("Awake");
				b.Call ("OnEnable");
			}
			return c;
		}

		public T GetComponent<T> () {
			return comps.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return comps.OfType<T> ().ToArray ();
		}

		public Component GetComponent (Type type) {
			return comps.FirstOrDefault (type.IsInstanceOfType);
		}

		public Component GetComponent (string type) {
			return comps.FirstOrDefault (c => c.GetType ().Name == type);
		}

		// Calls the method on each behaviour that has it, private ones too; an IEnumerator runs as a coroutine.
		public void SendMessage (string method, object value = null) {
			// A method that no behaviour has is skipped silently; Unity by default logs an error
			// when nothing receives the message.
			foreach (var b in GetComponents<MonoBehaviour> ())
				b.Call (method, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Animation animation { get { return gameObject.animation; } }

		internal bool alive { get { return gameObject.activeSelf && gameObject.comps.Contains (this); } }

		public Component GetComponent (string type) {
			return gameObject.GetComponent (type);
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			Engine.Step (new Engine.Routine { owner = this, it = routine });
		}

		internal void Call (string method, object value = null) {
			var m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try {
				var ps = m.GetParameters ();
				var r = m.Invoke (this, ps.Length == 0 ? null : new[] { Convert.ChangeType (value, ps [0].ParameterType) });
				if (r is IEnumerator)
					StartCoroutine ((IEnumerator)r);
			} catch (Exception e) {
				var x = e.InnerException ?? e;
				Console.WriteLine (x.GetType ().FullName + ": " + x.Message);
			}
		}
	}

	// Not Unity's API: the host's side of the engine. It builds levels through build and runs frames.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		public static Action<int> build;
		public static bool quit;
		internal static int next = -1;
		internal static List<Action> later = new List<Action> ();
		static double now;
		static List<Routine> routines = new List<Routine> ();

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator it;
			public double wake;
		}

		internal static List<T> Live<T> () {
			return objects.Where (o => o.activeSelf).SelectMany (o => o.comps.OfType<T> ()).ToList ();
		}

		// Unloads the level (OnDisable on its behaviours), then has the host build the level asked for.
		public static void Load (int level) {
			foreach (var b in Live<MonoBehaviour> ())
				b.Call ("OnDisable");
			objects.Clear ();
			routines.Clear ();
			later.Clear ();
			next = -1;
			Time.timeSinceLevelLoad = 0;
			Console.WriteLine ("Level " + level + " loaded");
			build (level);
		}

		// One frame: Start, Update, what services answer, coroutines, then Time; a level asked for loads at its end.
		public static void Frame (float dt) {
			Time.deltaTime = dt;
			foreach (var b in Live<MonoBehaviour> ())
				if (!b.started && b.alive) {
					b.started = true;
					b.Call ("Start");
				}
			foreach (var b in Live<MonoBehaviour> ())
				if (b.alive)
					b.Call ("Update");
			var answers = later.ToList ();
			later.Clear ();
			foreach (var a in answers)
				a ();
			foreach (var r in routines.ToList ())
				if (!r.owner.alive)
					routines.Remove (r);
				else if (now >= r.wake - 0.0001)
					Step (r);
			now += dt;
			Time.timeSinceLevelLoad += dt;
			Input.was = Input.held;
			Input.keys.Clear ();
			Input.touches = Input.touches.Where (t => t.phase != TouchPhase.Ended).Select (t => {
				t.phase = TouchPhase.Stationary;
				return t;
			}).ToList ();
			if (next >= 0)
				Load (next);
		}

		internal static void Step (Routine r) {
			routines.Remove (r);
			if (!r.it.MoveNext ())
				return;
			var w = r.it.Current as WaitForSeconds;
			r.wake = now + (w == null ? 0 : w.seconds);
			routines.Add (r);
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3 (v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float this [int i] { get { return i == 0 ? x : i == 1 ? y : z; } }

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float f) {
			return new Vector3 (a.x * f, a.y * f, a.z * f);
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	// Holds its Euler angles, each in [0, 360).
	public struct Quaternion {
		/// <summary>
		/// Unity keeps x, y, z, w and may read back different but equivalent angles; here they come
		/// back as set, wrapped.
		/// </summary>
		public Vector3 eulerAngles;

		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3 ((x % 360 + 360) % 360, (y % 360 + 360) % 360, (z % 360 + 360) % 360) };
		}
	}

	// No parents here, so the local values are the world's.
	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation;

		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		/// <summary>
		/// Adds to each Euler angle, whereas Unity turns about the local axes, which differs once
		/// two angles combine.
		/// </summary>
		public void Rotate (float x, float y, float z) {
			var e = rotation.eulerAngles;
			rotation = Quaternion.Euler (e.x + x, e.y + y, e.z + z);
		}
	}

	public class Camera : Component {
		public static Camera[] allCameras { get { return Engine.Live<Camera> ().ToArray (); } }

		// A world unit a pixel, from the camera's depth straight ahead.
		public Ray ScreenPointToRay (Vector3 p) {
			return new Ray (new Vector3 (p.x, p.y, transform.position.z), new Vector3 (0, 0, 1));
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public struct WheelHit {
	}

	public static class Physics {
		// The nearest collider on an active object whose bounds the ray crosses.
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			hit = new RaycastHit ();
			float best = float.MaxValue;
			foreach (var c in Engine.Live<Collider> ()) {
				float d = c.bounds.Cross (ray);
				if (d >= 0 && d < best) {
					best = d;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}

	public struct Bounds {
		public Vector3 min, max;

		public bool Intersects (Bounds b) {
			for (int i = 0; i < 3; i++)
				if (min [i] > b.max [i] || b.min [i] > max [i])
					return false;
			return true;
		}

		// How far along the ray it enters the box, or -1 when it misses.
		internal float Cross (Ray r) {
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				float o = r.origin [i], d = r.direction [i];
				if (d == 0) {
					if (o < min [i] || o > max [i])
						return -1;
					continue;
				}
				float a = (min [i] - o) / d, b = (max [i] - o) / d;
				near = Math.Max (near, Math.Min (a, b));
				far = Math.Min (far, Math.Max (a, b));
			}
			return near <= far ? near : -1;
		}
	}

	// A unit box at the object's position, scaled by its localScale.
	public class Collider : Component {
		public Bounds bounds {
			get {
				var half = transform.localScale * 0.5f;
				return new Bounds { min = transform.position - half, max = transform.position + half };
			}
		}
	}

	public class CapsuleCollider : Collider {
	}

	public class CharacterController : Collider {
	}

	public class WheelCollider : Collider {
		public float steerAngle, motorTorque, brakeTorque;

		// What physics would give: a braked wheel stands, a driven one turns with its torque.
		public float rpm { get { return brakeTorque > 0 ? 0 : motorTorque; } }
	}

	public class Rigidbody : Component {
		public float mass = 1;
		public Vector3 centerOfMass;
	}

	public class Animation : Component {
		public string playing;

		public void Play (string clip) {
			playing = clip;
		}

		public void Stop () {
			playing = null;
		}
	}

	public class AudioClip : Object {
	}

	public class Texture2D : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;
		/// <summary>
		/// playOnAwake is never read and no source starts by itself, whereas Unity plays an
		/// assigned clip on awake.
		/// </summary>
		public bool playOnAwake = true, loop, isPlaying;
		public float volume = 1, pitch = 1;

		public void Play () {
			isPlaying = true;
		}

		/// <summary>
		/// Starts at once; Unity waits the given seconds.
		/// </summary>
		public void PlayDelayed (float delay) {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public static class Resources {
		// The art is not in the repo: a blank placeholder of the type asked, named by its path.
		public static Object Load (string path, Type type) {
			// Never null, whereas Unity gives null for a path with no asset.
			var o = (Object)Activator.CreateInstance (type);
			o.name = path;
			return o;
		}
	}

	public static class Time {
		public static float deltaTime, timeSinceLevelLoad;
	}

	public enum RuntimePlatform {
		OSXEditor = 0,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;

		public static void LoadLevel (int level) {
			Engine.next = level;
		}

		public static void Quit () {
			Console.WriteLine ("Quit");
			Engine.quit = true;
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("OpenURL " + url);
		}
	}

	// Kept across runs in a plain text file in the working folder, key=value a line.
	public static class PlayerPrefs {
		const string file = "playerprefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> all {
			get {
				if (prefs == null)
					prefs = File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split (new[] { '=' }, 2)).Where (p => p.Length == 2).ToDictionary (p => p [0], p => p [1]) : new Dictionary<string, string> ();
				return prefs;
			}
		}

		public static int GetInt (string key, int defaultValue = 0) {
			string v;
			return all.TryGetValue (key, out v) ? int.Parse (v) : defaultValue;
		}

		public static void SetInt (string key, int value) {
			SetString (key, value.ToString ());
		}

		public static string GetString (string key) {
			string v;
			return all.TryGetValue (key, out v) ? v : "";
		}

		/// <summary>
		/// Writes the whole file on each change; Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		public static void SetString (string key, string value) {
			all [key] = value;
			File.WriteAllLines (file, all.Select (p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll () {
			all.Clear ();
			File.Delete (file);
		}
	}

	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode {
		Escape
	}

	// The public state is set by the host from the player's input; a button's Down and Up last one frame.
	public static class Input {
		public static Vector3 mousePosition, acceleration;
		public static bool held;
		internal static bool was;
		public static List<Touch> touches = new List<Touch> ();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode> ();

		/// <summary>
		/// Ignores the button number, whereas Unity tells the left, right and middle buttons apart.
		/// </summary>
		public static bool GetMouseButton (int button) {
			return held;
		}

		public static bool GetMouseButtonDown (int button) {
			return held && !was;
		}

		public static bool GetMouseButtonUp (int button) {
			return !held && was;
		}

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch (int index) {
			return touches [index];
		}

		/// <summary>
		/// Keys are cleared after every frame, so this answers like Unity's GetKeyDown, not GetKey,
		/// which stays true while the key is held.
		/// </summary>
		public static bool GetKey (KeyCode key) {
			return keys.Contains (key);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public class WWW {
		public static string EscapeURL (string s) {
			return System.Net.WebUtility.UrlEncode (s);
		}
	}
}
