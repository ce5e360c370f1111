using UnityEngine;

public static class GameUtils
{
	// Raises the health by amount, up to the full 100; a health above 100 is left as it is.
	public static void IncreaseHealth(MLSpace.Stats stats, float amount)
	{
		if (stats.health < 100)
		{
			stats.health = Mathf.Min(stats.health + (int)amount, 100);
		}
	}
}
