// The host: builds the scene, runs frames and reads host events, one a line, from the file named
// on the command line or from standard input. Arguments KEY=VALUE are saved PlayerPrefs values.
//   wait SECONDS · tap Path/To/Button · drag Path/To/Object x y [x y ...] [hold SECONDS]
//   key Escape · look Path/To/Object · # a comment
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string file = args.FirstOrDefault(a => !a.Contains("="));
		TextReader input = file == null ? Console.In : new StreamReader(file);
		Engine.Echo = true;
		Scene.Start(args.Where(a => a.Contains("=")).ToArray());
		Engine.Frame();
		string line;
		while ((line = input.ReadLine()) != null) {
			string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) {
				continue;
			}
			Console.WriteLine("> " + line.Trim());
			GameObject target = words.Length > 1 ? Engine.Find(words[1]) : null;
			switch (words[0]) {
				case "wait":
					Engine.Wait(float.Parse(words[1]));
					break;
				case "key":
					Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
					break;
				case "look":
					Console.WriteLine(Scene.Look(words[1]));
					break;
				case "tap":
					if (target == null || !Engine.Tap(target)) {
						Console.WriteLine("tap " + words[1] + ": nothing answers");
					}
					break;
				case "drag":
					if (target == null) {
						Console.WriteLine("drag " + words[1] + ": not on screen");
						break;
					}
					int hold = Array.IndexOf(words, "hold");
					string[] numbers = words.Skip(2).Take((hold < 0 ? words.Length : hold) - 2).ToArray();
					Vector2[] points = Enumerable.Range(0, numbers.Length / 2)
						.Select(i => new Vector2(float.Parse(numbers[2 * i]), float.Parse(numbers[2 * i + 1]))).ToArray();
					Engine.Drag(target, points, hold < 0 ? 0f : float.Parse(words[hold + 1]));
					break;
				default:
					Console.WriteLine("unknown event: " + words[0]);
					break;
			}
		}
		return 0;
	}
}
