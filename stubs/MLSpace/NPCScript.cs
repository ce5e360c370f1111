// Replacement for the MLSpace character and NPC plug-in: an NPC that takes hits and dies once.
using UnityEngine;

namespace MLSpace
{
	public class NPCScript : MonoBehaviour
	{
		public bool isEnemy;
		public bool isBotInRadius;
		public bool blockState;
		public NPCGuardZone guardZone;
		bool m_Dead;

		public void EnemyHitWithBullet(GameObject attacker)
		{
			Hit(attacker.GetComponent<Stats>().damage, attacker);
		}

		public void EnemyHitWithGernade(GameObject attacker)
		{
			Hit(100, attacker);
		}

		void Hit(int damage, GameObject attacker)
		{
			if (m_Dead)
			{
				return;
			}
			Stats stats = GetComponent<Stats>();
			stats.health = System.Math.Max(0, stats.health - damage);
			if (stats.health > 0)
			{
				return;
			}
			m_Dead = true;
			OffLineBotController bot = GetComponent<OffLineBotController>();
			PlayerController player = GetComponent<PlayerController>();
			if (bot != null)
			{
				bot.EnemyDeath();
			}
			else if (player != null)
			{
				player.PlayerDeath(attacker);
			}
		}
	}
}
