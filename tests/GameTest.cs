// Resets the engine stand-in and the game's static state before each test; tests run one at a time.
using Type = System.Type;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	// The static fields of the game's classes that keep state, as they were before the first test.
	static readonly Type[] statics = { typeof(GameConstants), typeof(CentralVariables), typeof(CentralVariables.CallBacks), typeof(PhotonEventHandler), typeof(InAppHandler), typeof(InputManager) };
	static readonly Dictionary<FieldInfo, object> initial = statics.SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)).Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));

	protected GameTest()
	{
		EngineHost.Reset();
		foreach (KeyValuePair<FieldInfo, object> c in initial)
		{
			c.Key.SetValue(null, c.Value);
		}
		InputManager.getAllAxis().Clear();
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
