// Resets the engine stand-in and the game's static state before each test; tests run one at a time.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	static readonly Dictionary<FieldInfo, object> constants = typeof(GameConstants).GetFields(BindingFlags.Public | BindingFlags.Static).ToDictionary(f => f, f => f.GetValue(null));

	protected GameTest()
	{
		EngineHost.Reset();
		foreach (KeyValuePair<FieldInfo, object> c in constants)
		{
			c.Key.SetValue(null, c.Value);
		}
		Scenes.Register();
	}

	protected static T Find<T>() where T : Object
	{
		return Object.FindObjectOfType<T>();
	}

	protected static void Frames(int count = 1)
	{
		for (int i = 0; i < count; i++)
		{
			EngineHost.Frame();
		}
	}

	// The menu screen shown, or null.
	protected static MenuManager.MenuStates? Shown()
	{
		GameObject[] screens = Find<MenuManager>().screens;
		int i = System.Array.FindIndex(screens, s => s.activeSelf);
		return i < 0 ? null : (MenuManager.MenuStates?)i;
	}

	protected static void Load(string scene)
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
		Frames(2);
	}
}
