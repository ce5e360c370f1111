// Stand-in for Unity's engine: UnityEngine.Object (destroyed objects and components made with new equal null, Destroy, Instantiate with copies of serialized values, FindObjectOfType).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A component made with new, outside AddComponent, has no game object and equals null.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed && !(o is Component c && c.go == null); }
		public static bool operator ==(Object a, Object b) { return !a || !b ? !a && !b : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj)
			{
				EngineHost.destroys.Add((obj, Time.clock + t));
			}
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Clone(original, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Clone(original, position, rotation);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			List<Object> found = Find(type, true);
			return found.Count > 0 ? found[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Find(typeof(T), false).ConvertAll(o => (T)o).ToArray();
		}

		// Objects of the given type on active scene objects (prefab assets are outside every scene).
		static List<Object> Find(Type type, bool first)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in EngineHost.objects)
			{
				if (go.asset || !go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c))
					{
						found.Add(c);
					}
				}
				if (first && found.Count > 0)
				{
					break;
				}
			}
			return found;
		}

		// Instantiate: copies the hierarchy with its components' serialized fields, remapping internal references.
		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				// Objects that are neither game objects nor components get a shallow memberwise
				// copy, so they share reference fields with the original. Unity copies their
				// serialized data instead.
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			GameObject root = CopyTree(source, null, map, pairs);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = position ?? source.transform.position;
			root.transform.localRotation = rotation ?? source.transform.rotation;
			foreach ((Component from, Component to) in pairs)
			{
				CopyFields(from, to, map);
			}
			foreach (object copy in map.Values)
			{
				if (copy is GameObject go)
				{
					go.loading = EngineHost.Loading;
				}
			}
			EngineHost.Refresh(root);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag };
			go.loading = true;
			go.activeFlag = source.activeFlag;
			map[source] = go;
			map[source.transform] = go.transform;
			Transform t = go.transform;
			t.parentT = parent;
			parent?.children.Add(t);
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform)
				{
					continue;
				}
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = go;
				if (c is Behaviour b)
				{
					((Behaviour)copy).enabledFlag = b.enabledFlag;
				}
				go.components.Add(copy);
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (Transform child in source.transform.children)
			{
				CopyTree(child.gameObject, t, map, pairs);
			}
			return go;
		}

		// Public and [SerializeField] fields of the game's classes; every field of the engine's own passive components.
		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (engine || (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly) || f.IsDefined(typeof(SerializeField)))
					{
						f.SetValue(to, Remap(f.GetValue(from), map));
					}
				}
			}
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value is Object o)
			{
				return map.TryGetValue(o, out object copy) ? copy : o;
			}
			if (value is Array array && array.Rank == 1)
			{
				Array copy = (Array)array.Clone();
				if (!array.GetType().GetElementType().IsValueType)
				{
					for (int i = 0; i < copy.Length; i++)
					{
						copy.SetValue(Remap(array.GetValue(i), map), i);
					}
				}
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					copy.Add(Remap(item, map));
				}
				return copy;
			}
			// A [Serializable] class of the game's is held by value, so each copy gets its own.
			if (value != null && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false) && value.GetType().Assembly == typeof(Object).Assembly)
			{
				object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
				foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					f.SetValue(copy, Remap(f.GetValue(value), map));
				}
				return copy;
			}
			// Anything else is handed back as the same reference, so clone and original share it.
			// This covers dictionaries, arrays of rank above one and public fields of classes
			// without [Serializable]. Unity does not serialize such fields, so it does not copy
			// them.
			return value;
		}
	}
}
