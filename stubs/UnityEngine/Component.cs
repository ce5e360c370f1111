// Stand-in for Unity's engine: Component, Behaviour and MonoBehaviour (coroutines and Invoke by method name).
using System;
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Only the GetComponent family is forwarded here; real Component also has SendMessage and
	/// BroadcastMessage.
	/// </summary>
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go?.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public override string name
		{
			get { return go != null ? go.name : base.name; }
			set { if (go != null) go.name = value; else base.name = value; }
		}

		public bool CompareTag(string tag) { return go.CompareTag(tag); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag != value)
				{
					enabledFlag = value;
					if (this is MonoBehaviour m)
					{
						EngineHost.RefreshBehaviour(m);
					}
				}
			}
		}
	}

	/// <summary>
	/// Offers only StartCoroutine, Invoke and CancelInvoke here; real MonoBehaviour also has
	/// StopCoroutine, StopAllCoroutines, InvokeRepeating and IsInvoking.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		// awoken: Awake ran; on: OnEnable ran without a later OnDisable; started: Start ran.
		internal bool awoken, on, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (go == null || !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutine.Start(this, routine);
		}


		public void Invoke(string methodName, float time)
		{
			EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, due = Time.clock + time });
		}

		public void CancelInvoke() { EngineHost.invokes.RemoveAll(i => ReferenceEquals(i.owner, this)); }
		public void CancelInvoke(string methodName) { EngineHost.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName); }
	}
}
