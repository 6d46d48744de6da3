// Stand-in for the Unity engine (UnityEngine): the object model. Objects, game objects and their
// components, the hierarchy, and the activation that sends Awake, OnEnable and OnDisable. Written
// for this project from the engine's documented behaviour; no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && !this;
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			// Gives the short type name, as "Cube (GameObject)", whereas Unity's text carries the
			// namespace, as "Cube (UnityEngine.GameObject)".
			return name + " (" + GetType().Name + ")";
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Position and rotation are ignored, so the copy keeps the original's local position,
			// unlike Unity, which places the copy at them.
			return Instantiate(original);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original is Component c ? c.gameObject : original as GameObject;
			// Only a game object or a component can be copied here; Unity also instantiates assets
			// such as a Sprite or a Texture2D.
			if (source == null) throw new ArgumentException("Instantiate: only objects of the scene can be copied");
			GameObject copy = Cloner.Clone(source);
			if (original is GameObject) return copy as T;
			int index = source.components.IndexOf((Component)(Object)original);
			return copy.components[index] as T;
		}

		public static void Destroy(Object obj)
		{
			if (obj) Engine.current.DestroyLater(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj) Engine.current.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			if (go) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectOfType(typeof(T)) as T;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.current.ActiveObjects().SelectMany(go => go.components)
				.Where(c => type.IsInstanceOfType(c) && !c.destroyed)
				.Cast<Object>().ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool activeState;
		internal bool keptOnLoad;
		readonly Transform transformValue;

		public GameObject() : this("New Game Object")
		{
		}

		/// <summary>
		/// Each game object made this way gets a RectTransform, where Unity gives a plain Transform
		/// unless a RectTransform is among the types.
		/// </summary>
		public GameObject(string name, params Type[] componentTypes) : this(name, new RectTransform())
		{
			foreach (Type t in componentTypes) AddComponent(t);
		}

		internal GameObject(string name, Transform transform)
		{
			this.name = name;
			transformValue = transform;
			Attach(transform);
			Engine.current.Register(this);
		}

		public Transform transform { get { return transformValue; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any text is accepted as a tag here, while Unity throws for a tag not defined in the
		/// project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy { get { return !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public void SetActive(bool value)
		{
			activeSelfValue = value;
			Engine.current.RefreshActive(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
				{
					if (t != null && GetComponent(t) == null) AddComponent(t);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.current.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>()
		{
			object c = GetComponent(typeof(T));
			return c == null ? default(T) : (T)c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return default(T);
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform)
			{
				T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
				if (found != null) return found;
			}
			return default(T);
		}

		/// <summary>
		/// Active objects only; the path is matched against the end of each object's path.
		/// </summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.current.ActiveObjects())
			{
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.name == parts[i])
				{
					t = t.parent;
					i--;
				}
				if (i < 0 && (!name.StartsWith("/") || t == null)) return go;
			}
			return null;
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour && !c.destroyed) received |= Messages.Call(c, methodName, value);
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

		/// <summary>
		/// Called on the copy's components after Instantiate, to copy state kept in collections.
		/// </summary>
		internal virtual void OnCloned(Component original)
		{
		}
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;
		internal bool awoken;
		internal bool enabledCalled;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				Engine.current.RefreshEnabled(this);
			}
		}

		public bool isActiveAndEnabled { get { return enabledValue && go.activeInHierarchy; } }

		/// <summary>
		/// Called when the component becomes enabled and active, after OnEnable.
		/// </summary>
		internal virtual void Enabled()
		{
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.current.AddInvoke(this, methodName, time);
		}

		public void CancelInvoke()
		{
			Engine.current.CancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.current.CancelInvoke(this, methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return Engine.current.IsInvoking(this, methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.current.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Engine.current.StartCoroutine(this, (IEnumerator)m.Invoke(this, Messages.Args(m, value)), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.current.StopCoroutines(this, methodName);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null) routine.stopped = true;
		}

	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentValue;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get; set; }

		public Vector3 position
		{
			// The position is the sum of the parents' local positions; their rotation and scale
			// play no part, unlike Unity's world transform.
			get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
			set { localPosition = parentValue == null ? value : value - parentValue.position; }
		}

		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value); }
		}

		public Transform root { get { return parentValue == null ? this : parentValue.root; } }
		public int childCount { get { return children.Count; } }

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parentValue != null) parentValue.children.Remove(this);
			else Engine.current.roots.Remove(go);
			parentValue = p;
			if (p != null) p.children.Add(this);
			else Engine.current.roots.Add(go);
			// Only the world position is kept; Unity also keeps the world rotation and scale.
			if (worldPositionStays) position = world;
			Engine.current.RefreshActive(go);
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public int GetSiblingIndex()
		{
			return parentValue == null ? Engine.current.roots.IndexOf(go) : parentValue.children.IndexOf(this);
		}

		public void SetSiblingIndex(int index)
		{
			// A root keeps its place here, while Unity reorders root objects within the scene.
			if (parentValue == null) return;
			parentValue.children.Remove(this);
			parentValue.children.Insert(Math.Min(index, parentValue.children.Count), this);
		}

		public void SetAsLastSibling()
		{
			if (parentValue != null) SetSiblingIndex(parentValue.children.Count);
		}

		/// <summary>
		/// A path of child names from this transform down, inactive children included.
		/// </summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string path)
		{
			return Find(path);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// These values are only stored: there are no anchors or layout, and offsetMin, offsetMax
		/// and anchoredPosition do not change one another as they do in Unity.
		/// </summary>
		public Vector2 anchoredPosition { get; set; }
		public Vector2 offsetMin { get; set; }
		public Vector2 offsetMax { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2)
		{
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public readonly string header;

		public HeaderAttribute(string header)
		{
			this.header = header;
		}
	}

	/// <summary>
	/// Finds and calls the engine's messages by name, whatever their access. An exception inside a
	/// message is logged and the caller goes on, as the engine does.
	/// </summary>
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		public static MethodInfo Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
				if (found != null) break;
			}
			cache[(type, name)] = found;
			return found;
		}

		/// <summary>
		/// The value as the method's one argument, or none for a method without one.
		/// </summary>
		public static object[] Args(MethodInfo m, object value)
		{
			return m.GetParameters().Length == 1 ? new[] { value } : new object[0];
		}

		public static bool Call(Component target, string name, object value = null)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(target, Args(m, value));
				if (result is IEnumerator routine && target is MonoBehaviour mb) Engine.current.StartCoroutine(mb, routine, name);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}
	}

	/// <summary>
	/// Instantiate: copies a whole object tree with its components; references that point inside
	/// the tree point into the copy.
	/// </summary>
	internal static class Cloner
	{
		public static GameObject Clone(GameObject source)
		{
			var map = new Dictionary<Object, Object>();
			Engine.current.building++;
			GameObject copy = CopyTree(source, map, true);
			foreach (var pair in map)
			{
				if (pair.Value is Component c) Remap(c, map);
			}
			Engine.current.building--;
			Engine.current.RefreshActive(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, bool isRoot)
		{
			Transform t = (Transform)CopyComponent(source.transform);
			GameObject copy = new GameObject(isRoot ? source.name + "(Clone)" : source.name, t);
			copy.tag = source.tag;
			copy.activeSelfValue = source.activeSelfValue;
			map[source] = copy;
			map[source.transform] = t;
			t.children = new List<Transform>();
			t.parentValue = null;
			foreach (Component c in source.components.Skip(1))
			{
				Component cc = CopyComponent(c);
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CopyTree(child.gameObject, map, false);
				Engine.current.roots.Remove(childCopy);
				childCopy.transform.parentValue = t;
				t.children.Add(childCopy.transform);
			}
			return copy;
		}

		static Component CopyComponent(Component c)
		{
			Component copy = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(c.GetType());
			// Every instance field is copied as it stands, private and non-serialized ones
			// included, and a collection is shared by reference, while Unity copies only
			// serialized data and gives the copy its own lists and arrays.
			foreach (FieldInfo f in AllFields(c.GetType())) f.SetValue(copy, f.GetValue(c));
			if (copy is Behaviour b)
			{
				b.awoken = false;
				b.enabledCalled = false;
			}
			if (copy is MonoBehaviour mb) mb.started = false;
			copy.OnCloned(c);
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in AllFields(c.GetType()))
			{
				object v = f.GetValue(c);
				// Only a field holding an Object or an Object[] is pointed into the copy; a list
				// of objects, or a reference inside a nested class, keeps pointing at the
				// original, unlike Unity.
				if (v is Object o && map.TryGetValue(o, out Object inside)) f.SetValue(c, inside);
				else if (v is Object[] arr && arr.Any(x => x != null && map.ContainsKey(x)))
				{
					Array copy = (Array)arr.Clone();
					for (int i = 0; i < arr.Length; i++)
					{
						if (arr[i] != null && map.TryGetValue(arr[i], out Object m)) copy.SetValue(m, i);
					}
					f.SetValue(c, copy);
				}
			}
		}

		static IEnumerable<FieldInfo> AllFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name != "go" && f.Name != "children" && f.Name != "parentValue") yield return f;
				}
			}
		}
	}
}
