// Stand-in for Unity Standard Assets' cross-platform input: reads the engine's named axes.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public static float GetAxis(string name)
		{
			return Input.GetAxis(name);
		}
	}
}

// Imported by MainMenuManger for image effects it no longer uses.
namespace UnityStandardAssets.ImageEffects
{
	internal static class NamespaceMarker
	{
	}
}
