using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	/// <summary>
	/// The HUD's buttons and sticks: flags the buttons hold and named axes.
	/// </summary>
	public static class InputManager
	{
		public class Axis
		{
			public string name;
			public float value;
		}

		private static List<Axis> axes = new List<Axis>();

		public static bool IsDive { get; set; }
		public static bool IsPunch { get; set; }
		public static bool IsBlock { get; set; }
		public static bool IsJump { get; set; }
		public static bool IsFiring { get; set; }

		public static void SetAxis(string name, float value)
		{
			Axis axis = axes.Find(a => a.name == name);
			if (axis == null)
			{
				axis = new Axis { name = name };
				axes.Add(axis);
			}
			axis.value = value;
		}

		public static float GetAxis(string name)
		{
			Axis axis = axes.Find(a => a.name == name);
			return axis == null ? 0f : axis.value;
		}

		// The list itself: PlayerInputController reads and sets its values.
		public static List<Axis> getAllAxis()
		{
			return axes;
		}
	}
}
