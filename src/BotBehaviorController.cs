using UnityEngine;

/// <summary>
/// Holds the target BotController gives a bot.
/// </summary>
public class BotBehaviorController : MonoBehaviour
{
	private GameObject target;

	public void setTarget(GameObject newTarget)
	{
		target = newTarget;
	}

	// Compared with Unity's ==, a destroyed target reads as null.
	public GameObject getTarget()
	{
		return target;
	}
}
