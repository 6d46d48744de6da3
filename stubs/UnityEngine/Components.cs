// Stand-in for the Unity engine (UnityEngine): the built-in components the scripts use, the web
// request (WWW) and the bridge to the phone's side (AndroidJavaClass/AndroidJavaObject). Written
// for this project from the engine's documented behaviour.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string state;

		public bool IsName(string name)
		{
			return state == name;
		}
	}

	/// <summary>
	/// Bool and trigger parameters and states. Which state a parameter leads to and the animation
	/// events are the animation assets' part: the scene registers them with OnBool, OnTrigger and
	/// OnEnter. IsOpen leads to Open and Closed unless the scene says otherwise. Made active, it
	/// starts again: its parameters cleared and its start state ("Idle" unless StartIn says) entered.
	/// </summary>
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, (string on, string off)> boolStates = new Dictionary<string, (string, string)> { { "IsOpen", ("Open", "Closed") } };
		Dictionary<string, string> triggerStates = new Dictionary<string, string>();
		List<(string state, float delay, string method, object arg)> events = new List<(string, float, string, object)>();
		string startState = "Idle";
		string state = "Idle";
		int entries;

		public string CurrentState { get { return state; } }

		public Animator OnBool(string parameter, string trueState, string falseState)
		{
			boolStates[parameter] = (trueState, falseState);
			return this;
		}

		public Animator OnTrigger(string trigger, string toState)
		{
			triggerStates[trigger] = toState;
			return this;
		}

		/// <summary>
		/// An animation event: the delay after the state is entered, the method called on the
		/// object and its argument, if any.
		/// </summary>
		public Animator OnEnter(string toState, float delay, string method, object arg = null)
		{
			events.Add((toState, delay, method, arg));
			return this;
		}

		/// <summary>
		/// The state the animator starts in when it is made active.
		/// </summary>
		public Animator StartIn(string stateName)
		{
			startState = state = stateName;
			return this;
		}

		internal override void Enabled()
		{
			bools.Clear();
			Enter(startState);
		}

		public bool GetBool(string name)
		{
			return bools.TryGetValue(name, out bool v) && v;
		}

		public void SetBool(string name, bool value)
		{
			bool changed = GetBool(name) != value;
			bools[name] = value;
			if (changed && boolStates.TryGetValue(name, out var s)) Enter(value ? s.on : s.off);
		}

		public void SetTrigger(string name)
		{
			if (triggerStates.TryGetValue(name, out string s)) Enter(s);
		}

		public void Play(string stateName)
		{
			Enter(stateName);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { state = state };
		}

		void Enter(string toState)
		{
			state = toState;
			int entry = ++entries;
			foreach (var e in events.Where(e => e.state == toState))
			{
				Engine.current.After(e.delay, this, () =>
				{
					if (entries == entry && go.activeInHierarchy) go.SendMessage(e.method, e.arg);
				});
			}
		}

		internal override void OnCloned(Component original)
		{
			bools = new Dictionary<string, bool>(bools);
			boolStates = new Dictionary<string, (string, string)>(boolStates);
			triggerStates = new Dictionary<string, string>(triggerStates);
			events = events.ToList();
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public int playCount { get; private set; }

		public void Play()
		{
			isPlaying = true;
			playCount++;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool isVisible { get { return go.activeInHierarchy; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
		}
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public class CanvasRenderer : Component
	{
	}

	/// <summary>
	/// Fetches at once (it is done when made): file:// reads a file, http(s):// is a GET to this
	/// machine only; any other address fails at once with an error. Redirect maps an address
	/// prefix to another base, a folder or a server on this machine.
	/// </summary>
	public class WWW : IDisposable
	{
		public static readonly Dictionary<string, string> Redirect = new Dictionary<string, string>();
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		public string url { get; }
		public string error { get; }
		public byte[] bytes { get; } = new byte[0];
		public bool isDone { get { return true; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public string data { get { return text; } }

		public Texture2D texture
		{
			get { return bytes.Length == 0 ? null : new Texture2D { name = Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath) }; }
		}

		public WWW(string url)
		{
			foreach (var r in Redirect)
			{
				if (url.StartsWith(r.Key)) url = r.Value.TrimEnd('/') + url.Substring(r.Key.Length);
			}
			this.url = url;
			try
			{
				var uri = new Uri(url);
				if (uri.IsFile) bytes = File.ReadAllBytes(uri.LocalPath);
				else if ((uri.Scheme == "http" || uri.Scheme == "https") && uri.IsLoopback)
				{
					HttpResponseMessage response = client.GetAsync(uri).GetAwaiter().GetResult();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
					else bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				}
				else error = "Cannot resolve destination host";
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public void Dispose()
		{
		}
	}

	/// <summary>
	/// The phone's side of the CMS, ad and billing bridge. It records every call, and answers as
	/// that side does, by a message to the named object in the next frame. It never sells.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		public static readonly List<string> Calls = new List<string>();

		public AndroidJavaObject()
		{
		}

		public AndroidJavaObject(string className, params object[] args)
		{
		}

		public T GetStatic<T>(string fieldName) where T : class
		{
			return new AndroidJavaObject() as T;
		}

		public void Call(string methodName, params object[] args)
		{
			string arguments = string.Join(",", args.Select(a => a is Array arr ? string.Join(",", arr.Cast<object>()) : a?.ToString()));
			Calls.Add(methodName + "(" + arguments + ")");
			Debug.Log("Android: " + methodName + "(" + arguments + ")");
			string first = args.Length > 0 ? arguments.Split(',')[0] : string.Empty;
			switch (methodName)
			{
				case "ShowVideoReward":
					foreach (string status in new[] { "Started", "Ended", "Reward" }) Answer("ZenvirixCMS", "VideoRewardStatus", status + "#" + first);
					break;
				case "ShowExitInterstitial":
					Answer("ZenvirixCMS", "InterstitialStatus", "NotReady#3");
					break;
				case "StartInterstitialBeforeSplashFinished":
					Answer("ZenvirixCMS", "HandleOnAdClosed", string.Empty);
					break;
				case "BuyInApp":
					Answer("ZenvirixAndroidInApps", "InAppBought", first + "#1");
					break;
			}
		}

		static void Answer(string objectName, string method, string value)
		{
			Engine.current.SendMessageNextFrame(objectName, method, value);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}
	}
}
