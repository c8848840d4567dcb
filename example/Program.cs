// The start: runs the game's levels in the stand-in engine (stubs/), printing what the game asks
// of the application as it happens, and reads the host's commands from standard input, one a
// line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
	public static void Main (string[] args)
	{
		Engine.requested = Console.WriteLine;
		Levels.Start (args.Length > 0 ? args [0] : "garag");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// A name with spaces goes in quotes: get "Main Camera" garag.indexCar
			string[] words = Regex.Matches (line, "\"[^\"]*\"|\\S+").Select (m => m.Value.Trim ('"')).ToArray ();
			if (words.Length == 0)
				continue;
			if (words [0] == "quit")
				return;
			try {
				Run (words);
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
		}
	}

	static void Run (string[] w)
	{
		switch (w [0]) {
		case "frames":
			Engine.Frames (int.Parse (w [1]));
			break;
		case "click":
			Engine.Click (Number (w [1]), Number (w [2]));
			break;
		case "key":
			Engine.Key (Enum.Parse<KeyCode> (w [1]));
			break;
		case "axis":
			Engine.Axis (w [1], Number (w [2]));
			break;
		case "show":
			foreach (Drawn d in Engine.drawn)
				Console.WriteLine (d.kind + " " + d.rect + " \"" + d.text + "\" " + d.style);
			break;
		case "trigger":
			Engine.Trigger (Engine.Find (w [1]), Engine.Find (w [2]).GetComponent<Collider> ());
			break;
		case "set":
			foreach (GameObject go in Engine.FindAll (w [1]))
				Member (go, w [2], w [3]);
			break;
		case "get":
			Console.WriteLine (Member (Engine.Find (w [1]), w [2], null));
			break;
		case "prefs":
			foreach (var pref in Engine.prefs)
				Console.WriteLine (pref.Key + " = " + pref.Value);
			break;
		case "load":
			Engine.Load (w [1]);
			break;
		default:
			Console.WriteLine ("unknown command: " + w [0]);
			break;
		}
	}

	// COMPONENT.MEMBER of an object, a field or a property: sets it to value, or reads it.
	static object Member (GameObject go, string path, string value)
	{
		string[] p = path.Split ('.');
		Type type = AppDomain.CurrentDomain.GetAssemblies ().SelectMany (a => a.GetTypes ())
			.First (t => t.Name == p [0] && typeof(Component).IsAssignableFrom (t));
		Component c = go.transform.GetComponent (type);
		MemberInfo m = type.GetMember (p [1]).First ();
		FieldInfo f = m as FieldInfo;
		PropertyInfo prop = m as PropertyInfo;
		if (value == null)
			return f != null ? f.GetValue (c) : prop.GetValue (c);
		object v = Parse (value, f != null ? f.FieldType : prop.PropertyType);
		if (f != null)
			f.SetValue (c, v);
		else
			prop.SetValue (c, v);
		return v;
	}

	static object Parse (string text, Type type)
	{
		if (type.IsEnum)
			return Enum.Parse (type, text);
		if (type == typeof(Vector3)) {
			float[] v = text.Split (',').Select (Number).ToArray ();
			return new Vector3 (v [0], v [1], v [2]);
		}
		return Convert.ChangeType (text, type, CultureInfo.InvariantCulture);
	}

	static float Number (string text) { return float.Parse (text, CultureInfo.InvariantCulture); }
}
