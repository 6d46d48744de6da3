// Stand-in for the Unity engine's scene events (UnityEngine.SceneManagement). Written for this
// project from the engine's documented behaviour.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		internal static void RaiseSceneLoaded(Scene scene)
		{
			if (sceneLoaded != null) sceneLoaded(scene, LoadSceneMode.Single);
		}
	}
}
