using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Drives the example's levels through the stand-in's frame loop, clicking where the game drew.
static class Play
{
	// A new game, with the saved preferences that setup makes, in that level after its first frame.
	public static void Level (string level, System.Action setup = null)
	{
		Engine.Reset ();
		if (setup != null)
			setup ();
		Levels.Start (level);
		Engine.Frame ();
	}

	public static Drawn Drawn (string text, string style = null, int nth = 0)
	{
		return Engine.drawn.Where (d => (text == null || d.text == text) && (style == null || d.style == style)).ElementAt (nth);
	}

	public static bool Shows (string text, string style = null)
	{
		return Engine.drawn.Any (d => d.text == text && (style == null || d.style == style));
	}

	// Clicks the middle of what was drawn, then runs one more frame for Update to take it up.
	public static void Press (string text, string style = null, int nth = 0)
	{
		Rect r = Drawn (text, style, nth).rect;
		Engine.Click (r.x + r.width / 2, r.y + r.height / 2);
		Engine.Frame ();
	}

	public static T Get<T> (string name) where T : Component
	{
		return Engine.Find (name).GetComponent<T> ();
	}
}
