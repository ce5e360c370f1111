// Replacement for the MLSpace character and NPC plug-in: the firing animation the current weapon chose.
using UnityEngine;

namespace MLSpace
{
	public static class HashIDs
	{
		public static string firingTrigger = "Shoot";

		static HashIDs()
		{
			EngineHost.AddResetHook(toShooting);
		}

		public static void toShooting()
		{
			firingTrigger = "Shoot";
		}

		public static void toFlameThrower()
		{
			firingTrigger = "FlameThrower";
		}

		public static void toPistol()
		{
			firingTrigger = "Pistol";
		}

		public static void toCrossBow()
		{
			firingTrigger = "CrossBow";
		}

		public static void toGernade()
		{
			firingTrigger = "Gernade";
		}

		public static void toRocketLauncher()
		{
			firingTrigger = "RocketLauncher";
		}
	}
}
