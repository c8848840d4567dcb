// Stand-in for the Unity engine: the host's side, kept small. It holds the objects of the level,
// runs a frame of 0.02 s of real time, with game time following Time.timeScale (Start, FixedUpdate
// once per 0.02 s of game time, Update, OnWillRenderObject for each enabled camera, OnGUI,
// OnDrawGizmos while not playing), takes the host's key, axis, click and trigger input, and
// records what OnGUI drew and what the game asked of the application.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public record Drawn (string kind, Rect rect, string text, string style);

	public record Gizmo (string kind, Vector3 center, Matrix4x4 matrix, Color color);

	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Object> destroying = new List<Object> ();
		internal static string levelToLoad;
		static int starts;
		static float fixedDue;

		/// <summary>The host composes the named level here; its objects are made by then.</summary>
		public static Action<string> levels;
		/// <summary>Told of each request of the game (level, url, quit, log) as it happens.</summary>
		public static Action<string> requested;
		public static readonly List<string> requests = new List<string> ();
		/// <summary>What the last OnGUI pass drew, in order.</summary>
		public static readonly List<Drawn> drawn = new List<Drawn> ();
		public static readonly List<Gizmo> gizmos = new List<Gizmo> ();

		public static IReadOnlyDictionary<string, object> prefs { get { return PlayerPrefs.values; } }

		/// <summary>Forgets what lives across levels: preferences, requests, time, its scale and the listener's volume.</summary>
		public static void Reset ()
		{
			PlayerPrefs.values.Clear ();
			requests.Clear ();
			Input.axes.Clear ();
			Time.time = 0;
			Time.timeScale = 1;
			fixedDue = 0;
			AudioListener.volume = 1;
			Application.isPlaying = true;
		}

		public static void Load (string level)
		{
			foreach (GameObject go in objects)
				go.destroyed = true;
			objects.Clear ();
			destroying.Clear ();
			drawn.Clear ();
			levelToLoad = null;
			Time.timeSinceLevelLoad = 0;
			levels (level);
		}

		public static void Frame ()
		{
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			int before;
			do {
				before = starts;
				Send (null);
			} while (starts != before);
			// A little slack, so that two half steps make a whole one.
			for (fixedDue += Time.deltaTime; fixedDue > Time.fixedDeltaTime - 1e-5f; fixedDue -= Time.fixedDeltaTime)
				Send ("FixedUpdate");
			Send ("Update");
			foreach (GameObject go in objects.ToArray ()) {
				Camera cam = go.camera;
				if (cam && cam.enabled && go.activeInHierarchy) {
					Camera.current = cam;
					Send ("OnWillRenderObject");
				}
			}
			Camera.current = null;
			drawn.Clear ();
			Send ("OnGUI");
			Input.click = null;
			Input.down = KeyCode.None;
			gizmos.Clear ();
			Send ("OnDrawGizmos");
			foreach (Object o in destroying.ToArray ())
				Remove (o);
			destroying.Clear ();
			if (levelToLoad != null)
				Load (levelToLoad);
		}

		public static void Frames (int count)
		{
			for (int i = 0; i < count; i++)
				Frame ();
		}

		/// <summary>One frame with the key held down.</summary>
		public static void Key (KeyCode key)
		{
			Input.down = key;
			Frame ();
		}

		/// <summary>One frame with a click at the screen point (GUI coordinates, y down).</summary>
		public static void Click (float x, float y)
		{
			Input.click = (x, y);
			Frame ();
		}

		public static void Axis (string name, float value) { Input.axes [name] = value; }

		public static void Play (bool playing) { Application.isPlaying = playing; }

		/// <summary>Sends the trigger message to the scripts of target, with the collider that entered.</summary>
		public static void Trigger (GameObject target, Collider other, string message = "OnTriggerEnter")
		{
			foreach (Component c in target.components.ToArray ())
				Call (c as MonoBehaviour, message, other);
		}

		/// <summary>The objects of the level with that name, active or not.</summary>
		public static List<GameObject> FindAll (string name) { return objects.FindAll (go => go.name == name); }

		public static GameObject Find (string name) { return objects.Find (go => go.name == name); }

		/// <summary>Whether the object and its parents are active, so that its scripts run.</summary>
		public static bool IsActive (GameObject go) { return go.activeInHierarchy; }

		internal static void Request (string request)
		{
			requests.Add (request);
			if (requested != null)
				requested (request);
		}

		internal static void Disabled (MonoBehaviour script)
		{
			if (script.gameObject.activeInHierarchy)
				Invoke (script, "OnDisable", null);
		}

		static void Send (string message)
		{
			foreach (GameObject go in objects.ToArray ())
				foreach (Component c in go.components.ToArray ())
					Call (c as MonoBehaviour, message, null);
		}

		// A null message only starts the script. While not playing, scripts get OnDrawGizmos, and
		// the other messages only where they run in edit mode.
		static void Call (MonoBehaviour script, string message, Collider other)
		{
			if (!script || !script.enabled || !script.gameObject.activeInHierarchy)
				return;
			bool gizmo = message == "OnDrawGizmos";
			if (gizmo ? Application.isPlaying : !Application.isPlaying && !script.GetType ().IsDefined (typeof(ExecuteInEditMode), true))
				return;
			if (!script.started && !gizmo) {
				script.started = true;
				starts++;
				Invoke (script, "Start", null);
			}
			if (message != null)
				Invoke (script, message, other);
		}

		static void Invoke (MonoBehaviour script, string message, Collider other)
		{
			MethodInfo m = script.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke (script, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 1 ? new object[] { other } : null, null);
		}

		static void Remove (Object o)
		{
			o.destroyed = true;
			if (o is Component c) {
				c.gameObject.components.Remove (c);
			} else if (o is GameObject go) {
				objects.Remove (go);
				go.transform.Attach (null);
				foreach (Component part in go.components)
					part.destroyed = true;
				foreach (Transform child in go.transform.children.ToArray ())
					Remove (child.gameObject);
			}
		}
	}
}
