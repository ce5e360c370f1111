// Stand-in for Unity's engine: GameObject (active state, tags, components, Find by tag).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		// loading: made by the host outside a frame or by a scene builder, woken like a loaded scene. asset: a prefab.
		internal bool activeFlag = true, loading, asset, dying;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			loading = EngineHost.Loading;
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			EngineHost.objects.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy { get { return activeFlag && (transform.parentT == null || transform.parentT.go.activeInHierarchy); } }
		// Receives messages: active, in the scene, woken and not being destroyed.
		internal bool Live { get { return activeFlag && !asset && !loading && !dying && (transform.parentT == null || transform.parentT.go.Live); } }

		public void SetActive(bool value)
		{
			if (activeFlag != value)
			{
				activeFlag = value;
				EngineHost.Refresh(this);
			}
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(r.type) == null)
				{
					AddComponent(r.type);
				}
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour m)
			{
				EngineHost.RefreshBehaviour(m);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T t)
				{
					return t;
				}
			}
			return default;
		}

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
			{
				if (c is T t)
				{
					found.Add(t);
				}
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] found = GetComponentsInChildren<T>(includeInactive);
			return found.Length > 0 ? found[0] : default;
		}

		// This object first, then its children depth first; inactive objects only with includeInactive.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (includeInactive || go.activeInHierarchy)
			{
				found.AddRange(go.GetComponents<T>());
				foreach (Transform child in go.transform.children)
				{
					Collect(child.go, includeInactive, found);
				}
			}
		}

		// This object, then its parents; active objects only.
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parentT)
			{
				T found = t.go.activeInHierarchy ? t.go.GetComponent<T>() : default;
				if (found != null)
				{
					return found;
				}
			}
			return default;
		}

		/// <summary>
		/// Any tag is accepted here, and one that matches nothing gives null. Unity instead throws
		/// a UnityException for a tag that is not defined in its tag manager.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineHost.objects.FindAll(go => !go.asset && go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}
}
