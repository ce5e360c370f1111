// Stand-in for Unity's engine: the host's side (frames, reset, scenes, prefabs, resources, input) and the message loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		// Behaviours whose OnEnable ran: they get Start, FixedUpdate, Update and LateUpdate.
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
		static readonly List<Action> nextFrame = new List<Action>();
		static readonly List<Action> hooks = new List<Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool inFrame;
		internal static bool building;
		static double fixedClock;

		// Objects made outside a frame (by the host) or by a scene builder wait to be woken together, as a loaded scene.
		internal static bool Loading { get { return !inFrame || building; } }

		public static void AddResetHook(Action hook) { hooks.Add(hook); }
		public static void OnNextFrame(Action action) { nextFrame.Add(action); }
		public static void RegisterScene(string name, Action build) { SceneManager.builders[name] = build; }
		public static void RegisterResource(string path, Object asset) { Resources.assets[path] = asset; }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

		public static GameObject MakePrefab(GameObject go)
		{
			go.asset = true;
			foreach (Transform child in go.transform.children)
			{
				MakePrefab(child.go);
			}
			return go;
		}

		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			behaviours.Clear();
			invokes.Clear();
			destroys.Clear();
			nextFrame.Clear();
			Coroutine.running.Clear();
			Physics.pairs.Clear();
			SceneManager.builders.Clear();
			SceneManager.pending = null;
			SceneManager.active = "";
			Resources.assets.Clear();
			Input.touches = new Touch[0];
			Input.axes.Clear();
			Time.clock = fixedClock = 0;
			Time.deltaTime = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			inFrame = building = false;
			foreach (Action hook in hooks.ToArray())
			{
				hook();
			}
		}

		public static void Run(float seconds, float dt = 1f / 60f)
		{
			for (int i = (int)Math.Ceiling(seconds / dt - 1e-3); i > 0; i--)
			{
				Frame(dt);
			}
		}

		public static void Frame(float dt = 1f / 60f)
		{
			inFrame = true;
			try
			{
				Step(dt);
			}
			finally
			{
				inFrame = false;
			}
		}

		static void Step(float dt)
		{
			Time.frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.clock += Time.deltaTime;
			// Objects made outside a frame or by a scene builder get Awake and OnEnable only here,
			// at the start of the next frame; Unity runs them at Instantiate or when the scene
			// loads.
			WakeLoaded();
			Action[] actions = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (Action action in actions)
			{
				Guard(action);
			}
			// Fixed steps run until they catch up with the clock, with no limit per frame; Unity
			// stops at Time.maximumDeltaTime, a third of a second by default, so one long frame
			// here can run many more FixedUpdate calls.
			while (fixedClock + Time.fixedDeltaTime <= Time.clock)
			{
				fixedClock += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Physics.Step();
				SendAll("FixedUpdate");
			}
			Time.deltaTime = dt * Time.timeScale;
			// Start runs only after this frame's fixed steps, so a newly woken behaviour gets its
			// first FixedUpdate a frame later; in Unity, Start comes before its first FixedUpdate.
			foreach (MonoBehaviour m in behaviours.ToArray())
			{
				if (m.on && !m.started)
				{
					m.started = true;
					if (Send(m, "Start") is System.Collections.IEnumerator routine)
					{
						m.StartCoroutine(routine);
					}
				}
			}
			SendAll("Update");
			Coroutine.Resume(false);
			foreach (Invocation i in invokes.Where(i => i.due <= Time.clock).OrderBy(i => i.due).ToArray())
			{
				if (invokes.Remove(i))
				{
					MethodInfo m = Method(i.owner.GetType(), i.method, 0);
					if (m == null)
					{
						Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
					}
					else
					{
						Call(i.owner, m);
					}
				}
			}
			SendAll("LateUpdate");
			Coroutine.Resume(true);
			for (var due = destroys.FindAll(d => d.due <= Time.clock); due.Count > 0; due = destroys.FindAll(d => d.due <= Time.clock))
			{
				destroys.RemoveAll(d => d.due <= Time.clock);
				due.ForEach(d => DestroyNow(d.obj));
			}
			SceneManager.Process();
		}

		static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
		}

		internal static void WakeLoaded()
		{
			List<GameObject> loaded = objects.FindAll(go => go.loading);
			loaded.ForEach(go => go.loading = false);
			foreach (GameObject go in loaded)
			{
				if (!go.destroyed)
				{
					Refresh(go);
				}
			}
		}

		static void SendAll(string message)
		{
			foreach (MonoBehaviour m in behaviours.ToArray())
			{
				if (m.on && m.started)
				{
					Send(m, message);
				}
			}
		}

		// The message method by name, whatever its access, declared by the script's class or a base class of it.
		static MethodInfo Method(Type type, string name, int parameters)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo found))
			{
				for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
				}
				methods[(type, name)] = found;
			}
			return found;
		}

		internal static object Send(MonoBehaviour m, string message, params object[] args)
		{
			MethodInfo method = Method(m.GetType(), message, args.Length);
			return method == null ? null : Call(m, method, args);
		}

		static object Call(MonoBehaviour m, MethodInfo method, params object[] args)
		{
			try
			{
				return method.Invoke(m, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		// Brings the behaviours of go and its children in line with their active and enabled state.
		internal static void Refresh(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour m)
				{
					RefreshBehaviour(m);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				Refresh(child.go);
			}
		}

		internal static void RefreshBehaviour(MonoBehaviour m)
		{
			GameObject go = m.go;
			if (m.destroyed || go == null)
			{
				return;
			}
			if (go.Live && !m.awoken)
			{
				m.awoken = true;
				Send(m, "Awake");
			}
			bool on = go.Live && m.enabledFlag && !m.destroyed;
			if (on != m.on)
			{
				m.on = on;
				if (on)
				{
					behaviours.Add(m);
				}
				else
				{
					behaviours.RemoveAll(b => ReferenceEquals(b, m));
				}
				Send(m, on ? "OnEnable" : "OnDisable");
			}
			if (!go.activeInHierarchy || go.dying)
			{
				Coroutine.Stop(c => ReferenceEquals(c.owner, m));
			}
		}

		// Destroys now: OnDisable then OnDestroy (for behaviours that woke), then the objects are gone.
		internal static void DestroyNow(Object obj)
		{
			if (!obj)
			{
				return;
			}
			// Destroying a Transform falls through every branch and does nothing, with no message;
			// Unity also refuses it but logs an error.
			if (obj is GameObject go)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(go, tree);
				tree.ForEach(g => g.dying = true);
				Refresh(go);
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.components.ToArray())
					{
						if (c is MonoBehaviour m && m.awoken && !m.destroyed)
						{
							Send(m, "OnDestroy");
						}
					}
				}
				go.transform.parentT?.children.RemoveAll(t => ReferenceEquals(t, go.transform));
				foreach (GameObject g in tree)
				{
					objects.RemoveAll(o => ReferenceEquals(o, g));
					g.components.ForEach(Gone);
					g.destroyed = true;
				}
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour m)
				{
					m.enabledFlag = false;
					RefreshBehaviour(m);
					if (m.awoken)
					{
						Send(m, "OnDestroy");
					}
				}
				c.go.components.RemoveAll(x => ReferenceEquals(x, c));
				Gone(c);
			}
			else if (!(obj is Transform))
			{
				obj.destroyed = true;
			}
		}

		static void Collect(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.children)
			{
				Collect(child.go, tree);
			}
		}

		static void Gone(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour m)
			{
				behaviours.RemoveAll(b => ReferenceEquals(b, m));
				invokes.RemoveAll(i => ReferenceEquals(i.owner, m));
				Coroutine.Stop(x => ReferenceEquals(x.owner, m));
			}
		}
	}
}
