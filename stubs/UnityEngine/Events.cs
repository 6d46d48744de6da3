// Stand-in for the Unity engine's events (UnityEngine.Events). Written for this project from the
// engine's documented behaviour.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray()) call();
		}

		internal T Copy<T>() where T : UnityEvent, new()
		{
			return new T { listeners = new List<UnityAction>(listeners) };
		}
	}
}
