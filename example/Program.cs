using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game from Preload, runs it to MainMenu, then reads the player's commands, one a
/// line: click PATH, type PATH TEXT, key Escape, wait SECONDS, pause, resume, show PATH, quit.
/// In a PATH, #N stands for the N-th child of the object before it.
/// </summary>
public static class Program
{
	public static int Main()
	{
		Engine engine = Scenes.Start();
		Scenes.RunUntil(engine, "MainMenu");
		Console.WriteLine("> scene " + engine.SceneName);
		string line;
		while (!engine.quit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			string arg = words.Length > 1 ? words[1] : string.Empty;
			switch (words[0])
			{
				case "click":
					GameObject target = Resolve(arg);
					if (!engine.Click(target)) Console.WriteLine("> can't tap " + arg);
					engine.RunFrames(1);
					break;
				case "type":
					Text text = Resolve(arg)?.GetComponent<Text>();
					if (text != null) text.text = words.Length > 2 ? words[2] : string.Empty;
					else Console.WriteLine("> no text at " + arg);
					break;
				case "key":
					engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
					engine.RunFrames(2);
					break;
				case "wait":
					engine.RunSeconds(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
					break;
				case "pause":
					engine.Pause(true);
					break;
				case "resume":
					engine.Pause(false);
					engine.RunFrames(1);
					break;
				case "show":
					GameObject root = Resolve(arg);
					if (root == null) Console.WriteLine("> nothing at " + arg);
					else foreach (string s in Screen.Show(root)) Console.WriteLine("> " + s);
					break;
				case "quit":
					engine.quit = true;
					break;
				default:
					Console.WriteLine("> unknown command " + words[0]);
					break;
			}
			if (line.Trim() != "quit") Console.WriteLine("> scene " + engine.SceneName);
		}
		return 0;
	}

	/// <summary>
	/// The active object at the path; "#N" after a part picks that object's N-th child.
	/// </summary>
	public static GameObject Resolve(string path)
	{
		string[] parts = path.Split("/#");
		GameObject go = GameObject.Find(parts[0]);
		foreach (string part in parts.Skip(1))
		{
			string[] rest = part.Split('/', 2);
			int index = int.Parse(rest[0]);
			if (go == null || index >= go.transform.childCount) return null;
			go = go.transform.GetChild(index).gameObject;
			if (rest.Length > 1) go = go.transform.Find(rest[1])?.gameObject;
		}
		return go;
	}

	public static string Path(GameObject go)
	{
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		return path;
	}
}
