using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the example does: a new run from Preload with its own saved data folder.
/// </summary>
public static class Play
{
	public static string NewDataFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", dir);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(dir, "data"));
		return dir;
	}

	/// <summary>
	/// A start of the app on the current saved data, run to MainMenu.
	/// </summary>
	public static Engine Restart()
	{
		Engine.output = s => { };
		Engine engine = Scenes.Start();
		Assert.True(Scenes.RunUntil(engine, "MainMenu"), "did not reach MainMenu");
		return engine;
	}

	/// <summary>
	/// The very first start of the app, on new saved data.
	/// </summary>
	public static Engine FirstStart()
	{
		NewDataFolder();
		return Restart();
	}

	/// <summary>
	/// A start after the first one, with these values written as the game saves them before it.
	/// </summary>
	public static Engine Returning(params (string key, object value)[] saved)
	{
		FirstStart();
		foreach (var (key, value) in saved)
		{
			if (value is int i) PlayerPrefs.SetInt(key, i);
			else PlayerPrefs.SetString(key, (string)value);
		}
		PlayerPrefs.Save();
		return Restart();
	}

	public static GameObject Find(string path)
	{
		return Program.Resolve(path);
	}

	/// <summary>
	/// A component at a path from a root object, inactive objects too.
	/// </summary>
	public static T Get<T>(string path) where T : Component
	{
		string[] parts = path.Split('/', 2);
		return GameObject.Find(parts[0]).transform.Find(parts[1]).GetComponent<T>();
	}

	public static List<string> Show(string path)
	{
		GameObject go = Find(path);
		Assert.True(go != null, "nothing at " + path);
		return Screen.Show(go);
	}

	public static void Click(this Engine engine, string path)
	{
		GameObject go = Find(path);
		Assert.True(engine.Click(go), "can't tap " + path);
		engine.RunFrames(1);
	}

	public static string[] Errors(this Engine engine)
	{
		return engine.log.Where(l => l.StartsWith("Exception:")).ToArray();
	}

	public static void NoErrors(this Engine engine)
	{
		Assert.True(engine.Errors().Length == 0, string.Join("\n", engine.Errors()));
	}
}
