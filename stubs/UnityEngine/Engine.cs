// Stand-in for the Unity engine (UnityEngine): the player loop. The host (the example or a test)
// gives the scenes in build order with the code that builds each one, then runs frames of a fixed
// step of game time. Written for this project from the engine's documented behaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal int waitFrame;
		internal bool stopped, done;
	}

	/// <summary>
	/// The host's side of the engine: scenes, frames, input and the app's life.
	/// </summary>
	public sealed class Engine
	{
		public static Engine current = new Engine(new List<KeyValuePair<string, Action>>());

		public readonly List<KeyValuePair<string, Action>> scenes;
		public float step = 0.02f;
		public bool quit;
		public readonly List<string> log = new List<string>();
		/// <summary>
		/// Where the log goes as it happens (the console unless the host says otherwise).
		/// </summary>
		public static Action<string> output = s => Console.WriteLine(s);

		internal readonly List<GameObject> roots = new List<GameObject>();
		internal readonly List<GameObject> all = new List<GameObject>();
		internal int building;
		internal double time;
		internal int frame;
		internal string sceneName = string.Empty;
		internal int sceneIndex = -1;
		internal string pendingScene;
		internal readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
		readonly List<Object> destroyQueue = new List<Object>();
		readonly List<Coroutine> coroutines = new List<Coroutine>();
		readonly List<Timer> timers = new List<Timer>();
		readonly List<Action> nextFrame = new List<Action>();
		long timerOrder;

		sealed class Timer
		{
			public double due;
			public long order;
			public MonoBehaviour owner;
			public string method;
			public Action action;
		}

		public Engine(List<KeyValuePair<string, Action>> scenes)
		{
			this.scenes = scenes;
		}

		static List<KeyValuePair<FieldInfo, object>> firstValues;

		/// <summary>
		/// A new run of the app: a fresh engine, and every static field of the game and the
		/// stand-ins back to its first value (a collection or other object made anew), as in a new
		/// process.
		/// </summary>
		public static Engine Boot(List<KeyValuePair<string, Action>> scenes)
		{
			if (firstValues == null)
			{
				firstValues = new List<KeyValuePair<FieldInfo, object>>();
				foreach (Type t in typeof(Engine).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition && t != typeof(Engine)))
				{
					System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!f.IsLiteral && !f.IsInitOnly) firstValues.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
					}
				}
			}
			foreach (var first in firstValues)
			{
				object v = first.Value;
				if (v != null && !(v is string) && !(v is Delegate) && !v.GetType().IsValueType) v = Activator.CreateInstance(v.GetType(), true);
				first.Key.SetValue(null, v);
			}
			current = new Engine(scenes);
			current.LoadScene(scenes[0].Key);
			return current;
		}

		public string SceneName { get { return sceneName; } }

		public void Log(string message)
		{
			log.Add(message);
			output(message);
		}

		public void RunFrames(int count)
		{
			for (int i = 0; i < count && !quit; i++) Frame();
		}

		public void RunSeconds(float seconds)
		{
			RunFrames((int)Math.Ceiling(seconds / step - 1e-6));
		}

		public void PressKey(KeyCode key)
		{
			keysPressed.Add(key);
		}

		/// <summary>
		/// The app going to the background (true) or coming back (false).
		/// </summary>
		public void Pause(bool paused)
		{
			Broadcast("OnApplicationPause", paused);
		}

		/// <summary>
		/// A message from outside, in the next frame, to the object of that name.
		/// </summary>
		public void SendMessageNextFrame(string objectName, string method, string value)
		{
			nextFrame.Add(() =>
			{
				GameObject go = GameObject.Find(objectName);
				if (go) go.SendMessage(method, value);
				else Debug.LogError("No object " + objectName + " for " + method);
			});
		}

		/// <summary>
		/// A tap on a button: it acts only when it can be used, as the event system allows.
		/// </summary>
		public bool Click(GameObject go)
		{
			UI.Button button = go ? go.GetComponent<UI.Button>() : null;
			if (button == null || !button.IsInteractable()) return false;
			button.onClick.Invoke();
			return true;
		}

		internal void Register(GameObject go)
		{
			all.Add(go);
			roots.Add(go);
		}

		internal IEnumerable<GameObject> ActiveObjects()
		{
			return Walk(roots.ToList()).Where(go => !go.destroyed && go.activeInHierarchy);
		}

		internal static IEnumerable<GameObject> Walk(IEnumerable<GameObject> from)
		{
			foreach (GameObject go in from)
			{
				yield return go;
				foreach (GameObject child in Walk(go.transform.children.ToList().Select(c => c.gameObject))) yield return child;
			}
		}

		IEnumerable<MonoBehaviour> LiveBehaviours()
		{
			return ActiveObjects().SelectMany(go => go.components.ToList()).OfType<MonoBehaviour>().Where(b => !b.destroyed && b.enabled && b.awoken);
		}

		void Broadcast(string message, object value)
		{
			foreach (MonoBehaviour b in LiveBehaviours().ToList())
			{
				if (!b.destroyed) Messages.Call(b, message, value);
			}
		}

		#region activation
		internal void ComponentAdded(Component c)
		{
			if (building == 0 && c.go.activeInHierarchy && c is Behaviour b) Activate(b);
		}

		internal void RefreshActive(GameObject go)
		{
			RefreshActive(new[] { go });
		}

		/// <summary>
		/// Sends the activation messages to what became active or inactive under the roots. The
		/// built-in components come first, so that the scripts' Awake finds them ready (an
		/// Animator takes its parameters).
		/// </summary>
		void RefreshActive(IEnumerable<GameObject> from)
		{
			if (building > 0) return;
			var changed = new List<GameObject>();
			foreach (GameObject g in Walk(from).ToList())
			{
				bool active = g.activeInHierarchy;
				if (active == g.activeState) continue;
				g.activeState = active;
				changed.Add(g);
			}
			foreach (bool scripts in new[] { false, true })
			{
				foreach (GameObject g in changed)
				{
					foreach (Behaviour b in g.components.OfType<Behaviour>().Where(b => (b is MonoBehaviour) == scripts).ToList())
					{
						if (g.activeState) Activate(b);
						else Deactivate(b);
					}
				}
			}
			foreach (GameObject g in changed.Where(g => !g.activeState)) StopCoroutinesOf(g);
		}

		internal void RefreshEnabled(Behaviour b)
		{
			if (building > 0 || !b.go.activeInHierarchy || !b.awoken) return;
			if (b.enabled) Activate(b);
			else Deactivate(b);
		}

		void Activate(Behaviour b)
		{
			if (b.destroyed || !b.go.activeInHierarchy) return;
			b.go.activeState = true;
			if (!b.awoken)
			{
				b.awoken = true;
				if (b is MonoBehaviour) Messages.Call(b, "Awake");
			}
			if (b.enabled && !b.enabledCalled && !b.destroyed && b.go.activeInHierarchy)
			{
				b.enabledCalled = true;
				if (b is MonoBehaviour) Messages.Call(b, "OnEnable");
				b.Enabled();
			}
		}

		void Deactivate(Behaviour b)
		{
			if (!b.enabledCalled) return;
			b.enabledCalled = false;
			if (b is MonoBehaviour) Messages.Call(b, "OnDisable");
		}
		#endregion

		#region destroy
		internal void DestroyLater(Object obj)
		{
			destroyQueue.Add(obj);
		}

		internal void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				// OnDisable reaches the whole tree while it is still whole, before any of it goes.
				foreach (GameObject g in Walk(new[] { go }).Where(g => g.activeInHierarchy).ToList())
				{
					foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) Deactivate(b);
				}
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList()) DestroyComponent(c);
				go.destroyed = true;
				if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
				roots.Remove(go);
				all.Remove(go);
				StopCoroutinesOf(go);
			}
			else if (obj is Component c) DestroyComponent(c);
			else obj.destroyed = true;
		}

		void DestroyComponent(Component c)
		{
			if (c is Behaviour b)
			{
				if (b.go.activeInHierarchy) Deactivate(b);
				if (b.awoken && b is MonoBehaviour) Messages.Call(b, "OnDestroy");
			}
			c.destroyed = true;
			c.go.components.Remove(c);
			if (c is MonoBehaviour mb) StopCoroutines(mb, null);
		}
		#endregion

		#region scenes
		internal void LoadScene(string name)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0)
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			bool first = sceneIndex < 0;
			foreach (GameObject go in roots.Where(r => !r.keptOnLoad).ToList()) DestroyNow(go);
			sceneName = name;
			sceneIndex = index;
			int before = all.Count;
			building++;
			scenes[index].Value();
			building--;
			RefreshActive(all.Skip(before).Where(go => go.transform.parentValue == null).ToList());
			if (!first) Broadcast("OnLevelWasLoaded", index);
			SceneManager.RaiseSceneLoaded(new Scene { name = name, buildIndex = index });
		}

		internal void RequestScene(string name)
		{
			if (scenes.Any(s => s.Key == name)) pendingScene = name;
			else Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
		}
		#endregion

		#region timers and coroutines
		internal void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			timers.Add(new Timer { due = time + delay, order = timerOrder++, owner = owner, method = method });
		}

		/// <summary>
		/// Runs the action after the delay in game time, while the owner (if any) lives.
		/// </summary>
		public void After(float delay, Object owner, Action action)
		{
			timers.Add(new Timer { due = time + delay, order = timerOrder++, action = () => { if (ReferenceEquals(owner, null) || owner) action(); } });
		}

		internal void CancelInvoke(MonoBehaviour owner, string method)
		{
			timers.RemoveAll(t => t.owner == owner && t.action == null && (method == null || t.method == method));
		}

		internal bool IsInvoking(MonoBehaviour owner, string method)
		{
			return timers.Any(t => t.owner == owner && t.method == method);
		}

		internal Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var co = new Coroutine { owner = owner, methodName = name };
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in coroutines.Where(c => c.owner == owner && (name == null || c.methodName == name))) co.stopped = true;
		}

		void StopCoroutinesOf(GameObject go)
		{
			foreach (Coroutine co in coroutines.Where(c => c.owner.go == go)) co.stopped = true;
		}

		bool Ready(Coroutine co, bool endOfFrame)
		{
			switch (co.waitFor)
			{
				case WaitForSeconds w: return !endOfFrame && time >= w.until - 1e-6;
				case WaitForEndOfFrame _: return endOfFrame;
				case Coroutine inner: return inner.done || inner.stopped;
				// Any other yielded value, an AsyncOperation included, resumes on the next frame,
				// while Unity keeps waiting on an AsyncOperation until it is done.
				default: return !endOfFrame && frame > co.waitFrame;
			}
		}

		void Advance(Coroutine co)
		{
			while (!co.stopped && co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					co.stack.Clear();
					break;
				}
				if (co.stopped) break;
				if (!more)
				{
					co.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					co.stack.Push(nested);
					continue;
				}
				if (y is WaitForSeconds w) w.until = time + w.seconds;
				co.waitFor = y;
				co.waitFrame = frame;
				return;
			}
			co.done = true;
		}

		void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (!co.stopped && !co.done && !co.owner.destroyed && Ready(co, endOfFrame)) Advance(co);
			}
			coroutines.RemoveAll(c => c.done || c.stopped || c.owner.destroyed);
		}

		void RunTimers()
		{
			while (true)
			{
				Timer t = timers.Where(x => x.due <= time + 1e-6).OrderBy(x => x.due).ThenBy(x => x.order).FirstOrDefault();
				if (t == null) return;
				timers.Remove(t);
				if (t.action != null) t.action();
				else if (t.owner) Messages.Call(t.owner, t.method);
			}
		}
		#endregion

		void Frame()
		{
			// A frame sends Start, Update and OnGUI once each; FixedUpdate and LateUpdate are not
			// sent, and OnGUI gets no separate layout and repaint passes, unlike Unity.
			frame++;
			time += step;
			keysDown.Clear();
			keysDown.UnionWith(keysPressed);
			keysPressed.Clear();
			foreach (Action a in nextFrame.ToList())
			{
				nextFrame.Remove(a);
				a();
			}
			foreach (MonoBehaviour b in LiveBehaviours().Where(b => !b.started).ToList())
			{
				if (b.destroyed || !b.isActiveAndEnabled || b.started) continue;
				b.started = true;
				Messages.Call(b, "Start");
			}
			foreach (MonoBehaviour b in LiveBehaviours().Where(b => b.started).ToList())
			{
				if (!b.destroyed && b.isActiveAndEnabled) Messages.Call(b, "Update");
			}
			RunCoroutines(false);
			RunTimers();
			foreach (MonoBehaviour b in LiveBehaviours().Where(b => b.started).ToList())
			{
				if (!b.destroyed && b.isActiveAndEnabled) Messages.Call(b, "OnGUI");
			}
			RunCoroutines(true);
			// Destroyed objects go only after OnGUI and the end-of-frame coroutines, whereas Unity
			// removes them after the Update loop and before rendering.
			foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
			destroyQueue.Clear();
			if (pendingScene != null)
			{
				string next = pendingScene;
				pendingScene = null;
				LoadScene(next);
			}
		}
	}
}
