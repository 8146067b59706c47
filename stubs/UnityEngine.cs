// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members that the game's scripts and the example host call. No renderer, no physics but a plain fall,
// and rotations are kept as Euler angles. Engine is the host's side: scenes, frames, input, messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<(string name, Action build)> scenes = new List<(string, Action)> ();
		public static List<GameObject> objects = new List<GameObject> ();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		internal static int pending = -1, frame_count;
		internal static bool building;
		internal static List<Routine> invokes = new List<Routine> (), coroutines = new List<Routine> ();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();

		internal class Routine
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator body;
			public float due;
			public int frame;
		}

		// Calls a script's method by name, as Unity sends its messages; a script's exception is printed.
		public static object send (object target, string method, params object[] args)
		{
			var key = (target.GetType (), method, args.Length);
			if (!methods.TryGetValue (key, out MethodInfo m))
				methods [key] = m = target.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault (x => x.Name == method && x.GetParameters ().Length == args.Length);
			try {
				return m == null ? null : m.Invoke (m.IsStatic ? null : target, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException);
				return null;
			}
		}

		// One frame: a load asked for, Start where due, Update, due Invokes and coroutines, the fall.
		public static void frame ()
		{
			if (pending >= 0)
				load ();
			frame_count++;
			// Every frame lasts a fixed 0.02 s times timeScale in this stub, unlike Unity, where
			// deltaTime is the measured frame time.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			var scripts = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<MonoBehaviour> ()).ToList ();
			foreach (var s in scripts.Where (s => !s.started).ToList ()) {
				s.started = true;
				send (s, "Start");
			}
			foreach (var s in scripts.Where (s => s && s.gameObject.activeInHierarchy))
				send (s, "Update");
			foreach (var i in invokes.Where (i => i.due <= Time.time + 1e-4f).OrderBy (i => i.due).ToList ()) {
				invokes.Remove (i);
				if (i.owner)
					send (i.owner, i.method);
			}
			foreach (var r in coroutines.Where (r => r.frame < frame_count && r.due <= Time.time + 1e-4f).ToList ())
				if (coroutines.Contains (r))
					step (r);
			foreach (var b in objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Rigidbody> ()).Where (b => b)) {
				if (b.useGravity && (b.constraints & RigidbodyConstraints.FreezePositionY) == 0) {
					// Gravity moves bodies here with nothing to land on, where Unity's physics
					// also resolves collisions.
					b.velocity.y -= 9.81f * Time.deltaTime;
					b.transform.position += b.velocity * Time.deltaTime;
				} else
					b.velocity = Vector3.zero;
			}
			keys.Clear ();
		}

		static void load ()
		{
			foreach (var o in objects.ToList ()) {
				if (o.activeInHierarchy)
					o.sleep ();
				foreach (var c in o.components)
					c.destroyed = true;
				o.destroyed = true;
			}
			objects.Clear ();
			invokes.Clear ();
			coroutines.Clear ();
			Application.loadedLevel = pending;
			Application.loadedLevelName = scenes [pending].name;
			pending = -1;
			Console.WriteLine ("scene: " + Application.loadedLevelName);
			building = true;
			scenes [Application.loadedLevel].build ();
			building = false;
			foreach (var o in objects.ToList ())
				if (o.activeInHierarchy)
					o.wake ();
		}

		internal static void start_coroutine (MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			coroutines.Add (r);
			step (r);
		}

		static void step (Routine r)
		{
			bool more = false;
			try {
				more = r.body.MoveNext ();
			} catch (Exception e) {
				Console.WriteLine (e);
			}
			if (!more) {
				coroutines.Remove (r);
				return;
			}
			r.frame = frame_count;
			r.due = Time.time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o)
		{
			return o != null && !o.destroyed;
		}

		public static void Destroy (Object o)
		{
			// Destruction is immediate in this stub, while Unity destroys after the current Update
			// loop; here a destroyed GameObject's components and children are not destroyed with
			// it, unlike Unity.
			o.destroyed = true;
			if (o is Component c)
				c.gameObject.components.Remove (c);
		}

		public override string ToString ()
		{
			return name;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool CompareTag (string tag)
		{
			return this.tag == tag;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () where T : Component
		{
			return components.OfType<T> ().ToArray ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this, name = name };
			components.Add (c);
			if (c is MonoBehaviour m && !Engine.building && activeInHierarchy)
				m.wake ();
			return c;
		}

		// Calls the method on every script of this object.
		public void SendMessage (string method, object value)
		{
			// A method that no script has is skipped silently here, whereas Unity's SendMessage
			// logs an error by default.
			foreach (var s in GetComponents<MonoBehaviour> ())
				Engine.send (s, method, value);
		}

		public void SetActive (bool value)
		{
			var before = Engine.objects.Where (o => o.activeInHierarchy).ToList ();
			activeSelf = value;
			if (Engine.building)
				return;
			foreach (var o in Engine.objects.ToList ())
				if (before.Contains (o) != o.activeInHierarchy) {
					if (value)
						o.wake ();
					else
						o.sleep ();
				}
		}

		internal void wake ()
		{
			foreach (var s in GetComponents<MonoBehaviour> ())
				s.wake ();
		}

		internal void sleep ()
		{
			foreach (var s in GetComponents<MonoBehaviour> ()) {
				Engine.send (s, "OnDisable");
				s.StopAllCoroutines ();
			}
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		internal void wake ()
		{
			if (!awoken) {
				awoken = true;
				Engine.send (this, "Awake");
			}
			Engine.send (this, "OnEnable");
		}

		public void Invoke (string method, float time)
		{
			Engine.invokes.Add (new Engine.Routine { owner = this, method = method, due = Time.time + time });
		}

		public void StartCoroutine (string method)
		{
			Engine.start_coroutine (this, (IEnumerator) Engine.send (this, method));
		}

		public void StopAllCoroutines ()
		{
			Engine.coroutines.RemoveAll (r => r.owner == this);
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Transform parent;

		public Vector3 position {
			// Adds only the parent's position, ignoring its rotation and scale, which Unity's
			// world position applies.
			get { return parent ? parent.position + localPosition : localPosition; }
			set { localPosition = parent ? value - parent.position : value; }
		}

		public Quaternion rotation {
			get { return localRotation; }
			set { localRotation = value; }
		}

		public void Rotate (float x, float y, float z)
		{
			// Adds to the Euler angles directly, where Unity composes rotations as quaternions.
			localRotation.eulerAngles += new Vector3 (x, y, z);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3 (); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Math.Clamp (t, 0, 1);
		}

		public override string ToString ()
		{
			return FormattableString.Invariant ($"({x:F2}, {y:F2}, {z:F2})");
		}
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity {
			get { return new Quaternion (); }
		}
	}

	public static class Mathf
	{
		public static float PingPong (float t, float length)
		{
			// For negative t the remainder is negative here, whereas Unity first wraps t into the
			// range 0 to 2 × length.
			float r = t % (length * 2);
			return length - Math.Abs (r - length);
		}
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, time;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key)
		{
			return Engine.keys.Contains (key);
		}
	}

	// Kept as key=value lines in a file, read on first use.
	public static class PlayerPrefs
	{
		/// <summary>
		/// Keeps only ints, as key=value lines in this file read once on first use, whereas Unity
		/// keeps preferences in platform storage.
		/// </summary>
		public static string path = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> all {
			get {
				if (values == null)
					values = File.Exists (path) ? File.ReadAllLines (path).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> ();
				return values;
			}
		}

		public static void SetInt (string key, int value)
		{
			all [key] = value;
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return all.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static bool HasKey (string key)
		{
			return all.ContainsKey (key);
		}

		public static void Save ()
		{
			File.WriteAllLines (path, all.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel (int index)
		{
			Engine.pending = index;
		}

		public static void LoadLevel (string name)
		{
			int index = Engine.scenes.FindIndex (s => string.Equals (s.name, name, StringComparison.OrdinalIgnoreCase));
			if (index < 0)
				Debug.Log ("Scene '" + name + "' couldn't be loaded: it is not in the build");
			else
				Engine.pending = index;
		}

		public static void OpenURL (string url)
		{
			// Only logs the url, where Unity opens it.
			Debug.Log ("open url: " + url);
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Component
	{
		public float pitch = 1;

		public void Play ()
		{
			// Prints the object's name instead of playing a clip as Unity does.
			Debug.Log ("sound: " + name);
		}
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public Vector3 velocity;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Animator : Component
	{
	}

	public class Sprite : Object
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}
}

namespace UnityEngine.SceneManagement
{
}
