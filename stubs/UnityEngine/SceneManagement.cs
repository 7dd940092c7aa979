// Stands in for Unity's UnityEngine.SceneManagement: scenes are not stored; the host builds one when sceneLoaded names it.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static Scene active;

		/// <summary>Raised after a load has destroyed the old scene's objects: the host builds the named scene here.</summary>
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() => active;

		/// <summary>Inside a frame the load happens at the end of that frame; outside a frame, at once.</summary>
		public static void LoadScene(string sceneName)
		{
			if (EngineLoop.inFrame) EngineLoop.pendingScene = sceneName;
			else LoadNow(sceneName);
		}

		internal static void LoadNow(string sceneName)
		{
			foreach (GameObject go in EngineLoop.objects.ToArray())
				if (!go.destroyed && go.transform.parentT == null && !go.keepOnLoad) EngineLoop.DestroyNow(go);
			active = new Scene { name = sceneName };
			sceneLoaded?.Invoke(active, LoadSceneMode.Single);
		}

		internal static void Clear() { active = default(Scene); }
	}
}
