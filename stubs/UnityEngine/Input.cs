// Stand-in for Unity's engine: Input (touches and named axes set by the host).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Touch[] touches = new Touch[0];
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// An unknown axis gives 0 here, while Unity throws ArgumentException.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
	}
}
