using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Host events for the tests, sent through the example's scene.</summary>
static class Play
{
	public static GameObject Find(string path)
	{
		GameObject found = Engine.Find(path);
		Assert.True(found != null, path + " is not on screen");
		return found;
	}

	public static bool Tap(string path)
	{
		return Engine.Tap(Find(path));
	}

	public static void Drag(string path, float hold, params float[] xy)
	{
		Engine.Drag(Find(path), Enumerable.Range(0, xy.Length / 2).Select(i => new Vector2(xy[2 * i], xy[2 * i + 1])).ToArray(), hold);
	}

	public static int Count(string line)
	{
		return Engine.Output.Count(l => l == line);
	}

	/// <summary>Starts the game as a device would, with its saved values, and runs the first frame.</summary>
	public static void Start(params string[] saved)
	{
		Scene.Start(saved);
		Engine.Frame();
	}
}
