// Replacement for the MLSpace character and NPC plug-in: lands its character's punches while enabled.
using UnityEngine;

namespace MLSpace
{
	public class TriggerManagement : MonoBehaviour
	{
		public float reach = 2;

		public void Punch()
		{
			if (!enabled)
			{
				return;
			}
			NPCScript target = null;
			float nearest = reach;
			foreach (GameObject other in GameObject.FindGameObjectsWithTag("NPC"))
			{
				NPCScript npc = other.GetComponent<NPCScript>();
				Vector3 toOther = other.transform.position - transform.position;
				if (npc != null && other != gameObject && toOther.magnitude <= nearest && Vector3.Dot(transform.forward, toOther) > 0)
				{
					target = npc;
					nearest = toOther.magnitude;
				}
			}
			// A punch deals the puncher's Stats.damage, as a bullet does.
			if (target != null && !target.blockState)
			{
				target.EnemyHitWithBullet(gameObject);
			}
		}
	}
}
