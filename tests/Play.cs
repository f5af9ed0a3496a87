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

	public static GameScene Top()
	{
		return (GameScene)NavigationManager.instance.navigationStack.Peek();
	}

	/// <summary>Opens a screen as the game's own navigation does.</summary>
	public static void Open(GameScene scene)
	{
		NavigationManager.instance.ReplaceScene(scene);
		Engine.Frame();
	}

	public static string Sprite(string path)
	{
		return Find(path).GetComponent<UnityEngine.UI.Image>().sprite.name;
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
