// Stand-in for Unity's engine: box colliders, trigger enter/exit and Physics.Raycast (boxes aligned with the world axes).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Vector3 boxCenter { get { return Vector3.zero; } }
		internal virtual Vector3 boxSize { get { return Vector3.one; } }

		/// <summary>
		/// The box is taken as aligned with the world axes, and rotation applies only to the centre
		/// offset. A rotated box therefore covers a different space than Unity's oriented box.
		/// </summary>
		internal void Box(out Vector3 min, out Vector3 max)
		{
			Transform t = transform;
			Vector3 scale = t.lossyScale;
			Vector3 mid = t.position + t.rotation * Vector3.Scale(scale, boxCenter);
			Vector3 size = Vector3.Scale(scale, boxSize);
			Vector3 half = new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z)) * 0.5f;
			min = mid - half;
			max = mid + half;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3 boxCenter { get { return center; } }
		internal override Vector3 boxSize { get { return size; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> pairs = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders()
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in EngineHost.objects)
			{
				if (go.Live)
				{
					foreach (Component c in go.components)
					{
						if (c is Collider col && col.enabled)
						{
							found.Add(col);
						}
					}
				}
			}
			return found;
		}

		// One fixed step: OnTriggerEnter / OnTriggerExit for pairs with a trigger that start / stop overlapping.
		internal static void Step()
		{
			List<Collider> all = Colliders();
			Vector3[] min = new Vector3[all.Count], max = new Vector3[all.Count];
			for (int i = 0; i < all.Count; i++)
			{
				all[i].Box(out min[i], out max[i]);
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					// No Rigidbody is needed here. Unity sends trigger messages only when at least
					// one of the two colliders has a Rigidbody.
					if ((all[i].isTrigger || all[j].isTrigger) && all[i].go != all[j].go
						&& min[i].x <= max[j].x && min[j].x <= max[i].x && min[i].y <= max[j].y && min[j].y <= max[i].y && min[i].z <= max[j].z && min[j].z <= max[i].z)
					{
						now.Add((all[i], all[j]));
					}
				}
			}
			foreach ((Collider a, Collider b) in now)
			{
				if (!pairs.Contains((a, b)))
				{
					Send(a, b, "OnTriggerEnter");
				}
			}
			foreach ((Collider a, Collider b) in pairs)
			{
				// No exit when one of them was disabled or destroyed, as Unity.
				if (!now.Contains((a, b)) && all.Contains(a) && all.Contains(b) && a.go.Live && b.go.Live)
				{
					Send(a, b, "OnTriggerExit");
				}
			}
			pairs.Clear();
			pairs.UnionWith(now);
		}

		// Sent to every woken script of both objects, disabled ones too, as Unity does for physics messages.
		static void Send(Collider a, Collider b, string message)
		{
			foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
			{
				foreach (Component c in self.go.components.ToArray())
				{
					if (c is MonoBehaviour m && m.awoken && self.go.Live)
					{
						EngineHost.Send(m, message, other);
					}
				}
			}
		}

		// The nearest box hit within maxDistance; a ray starting inside a box does not hit it.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
			foreach (Collider c in Colliders())
			{
				c.Box(out Vector3 min, out Vector3 max);
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					if (Mathf.Abs(dir[i]) < 1e-8f)
					{
						if (o[i] < lo[i] || o[i] > hi[i])
						{
							exit = -1f;
						}
						continue;
					}
					float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
					enter = Mathf.Max(enter, Mathf.Min(t1, t2));
					exit = Mathf.Min(exit, Mathf.Max(t1, t2));
				}
				if (enter <= exit && enter > 0f && enter <= maxDistance && (hitInfo.collider == null || enter < hitInfo.distance))
				{
					hitInfo = new RaycastHit { collider = c, point = origin + d * enter, distance = enter };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
