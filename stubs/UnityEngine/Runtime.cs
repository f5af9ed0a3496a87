// Stand-in for the Unity engine (UnityEngine): time, input, storage, randomness, logs, URLs, the
// platform (an Android device) and resources. What a device would show or play is printed through
// Engine.Print.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get { return 0.02f; } }
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool multiTouchEnabled { get; set; }

		/// <summary>True in the one frame after the host pressed the key.</summary>
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		internal static void Press(KeyCode key) { pressed.Add(key); }

		internal static void BeginFrame()
		{
			down.Clear();
			down.UnionWith(pressed);
			pressed.Clear();
		}

		internal static void Clear()
		{
			pressed.Clear();
			down.Clear();
		}
	}

	/// <summary>The device's storage. The host may fill it at start, as a device would hold it.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { ints[key] = value; }
		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed) { random = new System.Random(seed); }

		/// <summary>The maximum is excluded.</summary>
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("log: " + message); }
		public static void LogError(object message) { Engine.Print("error: " + message); }
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		/// <summary>The host stands in for an Android device.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void OpenURL(string url) { Engine.Print("url: " + url); }
	}

	/// <summary>The game's art is not in the project: a load gives a blank placeholder named after the path's last part.</summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object, new()
		{
			return new T { name = path.Substring(path.LastIndexOf('/') + 1) };
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	/// <summary>Plays nothing: prints what would be heard.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Engine.Print("sound: play " + clip);
		}

		public void Stop()
		{
			if (isPlaying) {
				Engine.Print("sound: stop " + clip);
			}
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			Engine.Print("sound: " + oneShot);
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
		public bool overrideSorting;
	}

	public class Collider2D : Behaviour
	{
	}

	/// <summary>A box centred on the object's world position; rotation and scale are not applied.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal bool Overlaps(BoxCollider2D other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
		}
	}
}
