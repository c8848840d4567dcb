// Stand-in for the Unity engine (old 4.x API): time, input, saved preferences, the screen, the
// immediate-mode GUI, the application and the editor's gizmos, with only the members the
// scripts in src/ call. What is drawn and asked for is recorded for the host (Engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; internal set; } = 0.02f;
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public enum KeyCode { None, C, Escape }

	public static class Input
	{
		internal static KeyCode down;
		internal static (float x, float y)? click;
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static bool GetKeyDown (KeyCode key) { return key == down; }

		/// <summary>
		/// Returns just what GetKeyDown returns, since the stub keeps a single pressed key; in
		/// Unity, GetKey is true on every frame a key is held, and GetKeyDown only on the frame it
		/// went down.
		/// </summary>
		public static bool GetKey (KeyCode key) { return key == down; }

		public static float GetAxis (string name) { return axes.TryGetValue (name, out float value) ? value : 0; }
	}

	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object> ();

		// A key never set, or set as the other type, reads 0.
		public static int GetInt (string key) { return values.TryGetValue (key, out object v) && v is int i ? i : 0; }

		public static float GetFloat (string key) { return values.TryGetValue (key, out object v) && v is float f ? f : 0; }

		public static void SetInt (string key, int value) { values [key] = value; }

		public static void SetFloat (string key, float value) { values [key] = value; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static int sleepTimeout;
	}

	public enum FontStyle { Normal, Bold }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public string name;
		public int fontSize;
		public FontStyle fontStyle;
		public GUIStyleState normal = new GUIStyleState ();
	}

	public static class GUI
	{
		public static void Label (Rect position, string text) { Draw ("Label", position, text, null); }

		public static void Label (Rect position, string text, GUIStyle style) { Draw ("Label", position, text, style); }

		public static void Box (Rect position, string text, GUIStyle style) { Draw ("Box", position, text, style); }

		// True for the first button drawn under the host's click, once.
		public static bool Button (Rect position, string text, GUIStyle style)
		{
			Draw ("Button", position, text, style);
			if (Input.click is (float x, float y) && position.Contains (x, y)) {
				Input.click = null;
				return true;
			}
			return false;
		}

		static void Draw (string kind, Rect position, string text, GUIStyle style)
		{
			Engine.drawn.Add (new Drawn (kind, position, text, style == null ? null : style.name));
		}
	}

	public static class Application
	{
		public static bool isPlaying { get; internal set; } = true;

		public static void LoadLevel (string name)
		{
			Engine.levelToLoad = name;
			Engine.Request ("level " + name);
		}

		public static void Quit () { Engine.Request ("quit"); }

		public static void OpenURL (string url) { Engine.Request ("url " + url); }
	}

	public class WWW
	{
		public static string EscapeURL (string s) { return System.Net.WebUtility.UrlEncode (s); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Debug
	{
		public static void Log (object message) { Engine.Request ("log " + message); }
	}

	public static class Gizmos
	{
		public static Matrix4x4 matrix;
		public static Color color;

		/// <summary>
		/// Only the centre, the matrix and the colour are recorded, and the size is dropped,
		/// whereas Unity draws the cube at that size.
		/// </summary>
		public static void DrawCube (Vector3 center, Vector3 size) { Engine.gizmos.Add (new Gizmo ("cube", center, matrix, color)); }

		/// <summary>
		/// The radius is dropped here too, whereas Unity draws the sphere with it.
		/// </summary>
		public static void DrawSphere (Vector3 center, float radius) { Engine.gizmos.Add (new Gizmo ("sphere", center, matrix, color)); }
	}
}
