// Stand-in for the Unity engine (UnityEngine): values, time, logging, the application, saved
// preferences, resources and the assets they give. Written for this project from the engine's
// documented behaviour.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public override string ToString() { return "(" + x.ToString("F1", CultureInfo.InvariantCulture) + ", " + y.ToString("F1", CultureInfo.InvariantCulture) + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0)
		{
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && v == this; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1)
		{
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static bool operator ==(Color a, Color b) { return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a; }
		public static bool operator !=(Color a, Color b) { return !(a == b); }
		public override bool Equals(object o) { return o is Color c && c == this; }
		public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float Clamp01(float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	}

	public static class Time
	{
		/// <summary>
		/// Always the host's fixed step, 0.02 seconds unless the host changes it, unlike Unity,
		/// where deltaTime is the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return Engine.current.step; } }
	}

	public interface ILogger
	{
		bool logEnabled { get; set; }
	}

	public static class Debug
	{
		sealed class Logger : ILogger
		{
			public bool logEnabled { get; set; } = true;
		}

		public static ILogger logger { get; private set; } = new Logger();

		static void Write(string kind, object message)
		{
			// The kind becomes a prefix in the text here, while Unity keeps warnings and errors
			// apart by log type and leaves the message text as given.
			if (logger.logEnabled) Engine.current.Log(kind + message);
		}

		public static void Log(object message) { Write(string.Empty, message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception e) { Write("Exception: ", e); }
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight
	}

	public static class Input
	{
		public static bool multiTouchEnabled { get; set; } = true;

		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.current.keysDown.Contains(key);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		internal double until;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		/// <summary>
		/// The folders given by the settings GAME_DATA_PATH and GAME_PERSISTENT_DATA_PATH.
		/// </summary>
		public static string persistentDataPath
		{
			get { return Folder("GAME_PERSISTENT_DATA_PATH", "persistent"); }
		}

		public static string dataPath
		{
			get { return Folder("GAME_DATA_PATH", "data"); }
		}

		static string Folder(string setting, string fallback)
		{
			string path = Environment.GetEnvironmentVariable(setting);
			if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "game", fallback);
			Directory.CreateDirectory(path);
			return path;
		}

		public static string loadedLevelName { get { return Engine.current.sceneName; } }

		public static void LoadLevel(string name)
		{
			if (name == null) throw new ArgumentNullException("name");
			Engine.current.RequestScene(name);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			return new AsyncOperation();
		}

		public static void OpenURL(string url)
		{
			// The address is only logged here; Unity opens it in the browser or the system's
			// handler.
			Engine.current.Log("OpenURL: " + url);
		}

		public static void Quit()
		{
			Engine.current.quit = true;
		}

		/// <summary>
		/// There is no renderer: the capture is a blank image.
		/// </summary>
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(filename, Texture2D.BlankPng);
		}
	}

	/// <summary>
	/// Kept in a file under persistentDataPath, read at first use and written by Save.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
						: new Dictionary<string, JsonElement>();
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }
		/// <summary>
		/// Prefs reach the file only through Save here, unlike Unity, which also writes them when
		/// the application quits.
		/// </summary>
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
		public static void SetInt(string key, int value) { Values[key] = JsonSerializer.SerializeToElement(value); }
		public static void SetString(string key, string value) { Values[key] = JsonSerializer.SerializeToElement(value); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public override string ToString() { return text; }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		internal static readonly byte[] BlankPng = Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; internal set; }
	}

	public class Font : Object
	{
		public Font()
		{
		}

		public Font(string name)
		{
			this.name = name;
		}
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// Reads the Resources folder beside the game: .xml and .txt give a TextAsset, an image a
	/// Sprite (or Texture2D), a folder of images a sprite sheet, an audio file an AudioClip.
	/// </summary>
	public static class Resources
	{
		static readonly string[] images = { ".png", ".jpg" };
		static readonly string[] audio = { ".wav", ".ogg", ".mp3" };

		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type type)
		{
			string dir = Path.GetDirectoryName(Path.Combine(Root, path));
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)).OrderBy(f => f).FirstOrDefault();
			if (file == null) return null;
			string name = Path.GetFileNameWithoutExtension(file);
			string ext = Path.GetExtension(file).ToLowerInvariant();
			// Only .xml and .txt become a TextAsset here; Unity also reads .json, .bytes, .csv and
			// other text types as a TextAsset.
			if (ext == ".xml" || ext == ".txt") return new TextAsset { name = name, text = File.ReadAllText(file) };
			if (images.Contains(ext))
			{
				var texture = new Texture2D { name = name };
				// The requested type only picks a Sprite over a Texture2D for an image; a text or
				// audio file is returned whatever type was asked for, while Unity gives null when
				// the asset is not of that type.
				if (type == typeof(Sprite)) return new Sprite { name = name, texture = texture };
				return texture;
			}
			if (audio.Contains(ext)) return new AudioClip { name = name };
			return null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string full = Path.Combine(Root, path);
			var found = new List<Object>();
			if (Directory.Exists(full))
			{
				var sheet = new Texture2D { name = Path.GetFileName(full) };
				foreach (string f in Directory.GetFiles(full).Where(f => images.Contains(Path.GetExtension(f).ToLowerInvariant())).OrderBy(f => f, StringComparer.Ordinal))
				{
					found.Add(new Sprite { name = Path.GetFileNameWithoutExtension(f), texture = sheet });
				}
			}
			else if (Load(path, typeof(Sprite)) is Sprite single)
			{
				found.Add(single);
			}
			return found.OfType<T>().ToArray();
		}
	}
}
