// Replacement for the MLSpace character and NPC plug-in: the camera base that SmoothFollow2 extends.
using UnityEngine;

namespace MLSpace
{
	public abstract class BaseCamera : MonoBehaviour
	{
		public Transform Target;

		public abstract void switchTargets(Transform newTarget, float speed = 1);

		public abstract bool additiveRotation { get; set; }
	}
}
