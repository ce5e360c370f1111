// Stand-in for Unity's engine: SceneManager; scenes are built in code by the builders the host registered.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static string active = "", pending;

		public static void LoadScene(string sceneName) { pending = sceneName; }
		public static Scene GetActiveScene() { return new Scene { name = active }; }

		// At the end of the frame: destroys the scene's objects, then builds the new scene (empty when none is registered) and wakes it.
		internal static void Process()
		{
			if (pending == null)
			{
				return;
			}
			active = pending;
			pending = null;
			foreach (GameObject go in EngineHost.objects.ToArray())
			{
				if (!go.asset && go.transform.parent == null)
				{
					EngineHost.DestroyNow(go);
				}
			}
			EngineHost.building = true;
			try
			{
				if (builders.TryGetValue(active, out Action build))
				{
					build();
				}
			}
			finally
			{
				EngineHost.building = false;
			}
			EngineHost.WakeLoaded();
		}
	}
}
