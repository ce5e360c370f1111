// Stand-in for Unity's engine: Transform (local values, world values through the parents, hierarchy).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		/// <summary>
		/// These are plain fields in this stub, so a single component such as localPosition.x can
		/// be assigned in place. In Unity these are properties, and such an assignment does not
		/// compile.
		/// </summary>
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Transform()
		{
		}

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition); }
			set { localPosition = parentT == null ? value : Divide(Quaternion.Inverse(parentT.rotation) * (value - parentT.position), parentT.lossyScale); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Transform parent { get { return parentT; } set { SetParent(value); } }

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			parentT?.children.RemoveAll(t => ReferenceEquals(t, this));
			parentT = parent;
			parent?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				localScale = parent == null ? scale : Divide(scale, parent.lossyScale);
			}
			EngineHost.Refresh(go);
		}

		public void DetachChildren()
		{
			foreach (Transform child in children.ToArray())
			{
				child.SetParent(null);
			}
		}

		// A child by name, or by a path of names separated by '/'.
		public Transform Find(string name)
		{
			Transform found = this;
			foreach (string part in name.Split('/'))
			{
				found = found?.children.Find(c => c.name == part);
			}
			return found;
		}

		public bool IsChildOf(Transform parent)
		{
			Transform t = this;
			while (t != null && t != parent)
			{
				t = t.parentT;
			}
			return t != null;
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 0f)
			{
				rotation = Quaternion.LookRotation(dir, Vector3.up);
			}
		}

		static Vector3 Divide(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }
	}
}
