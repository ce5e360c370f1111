// Replacement for the MLSpace character and NPC plug-in: a player that acts on its input, takes damage and dies once.
using System.Collections;
using UnityEngine;

namespace MLSpace
{
	public class PlayerControl : MonoBehaviour
	{
		public float m_InitialHealth;
		public bool gunTaken;
		public bool enableJumpToTarget;
		public float speed = 4;
		bool m_Dead, m_Firing, m_Punch, m_Jump, m_Dive;
		int m_Flame;

		void Start()
		{
			m_InitialHealth = GetComponent<Stats>().health;
		}

		void Update()
		{
			PlayerInputController input = GetComponent<PlayerInputController>();
			if (m_Dead || input == null)
			{
				return;
			}
			Vector3 move = transform.right * input.GetAxis("Horizontal") + transform.forward * input.GetAxis("Vertical");
			transform.position += move * speed * Time.deltaTime;
			Animator animator = GetComponent<Animator>();
			if (input.IsFiring != m_Firing)
			{
				m_Firing = input.IsFiring;
				InventoryGunController gun = GetComponent<InventoryGunController>();
				SmoothFollow2 follow = FindObjectOfType<SmoothFollow2>();
				if (gun != null)
				{
					gun.firingStatus(m_Firing);
				}
				if (follow != null)
				{
					follow.toFiringFn(m_Firing);
				}
				if (m_Firing && animator != null)
				{
					animator.SetTrigger(HashIDs.firingTrigger);
				}
			}
			TriggerManagement triggers = GetComponent<TriggerManagement>();
			if (Rising(input.IsPunch, ref m_Punch, "Punch", animator) && triggers != null)
			{
				triggers.Punch();
			}
			Rising(input.IsJump, ref m_Jump, "Jump", animator);
			Rising(input.IsDive, ref m_Dive, "Dive", animator);
		}

		bool Rising(bool now, ref bool was, string trigger, Animator animator)
		{
			bool rising = now && !was;
			was = now;
			if (rising && animator != null)
			{
				animator.SetTrigger(trigger);
			}
			return rising;
		}

		public void startFlameEffect(float damage, float delay, GameObject attacker)
		{
			StartCoroutine(Burn(damage, delay, attacker, ++m_Flame));
		}

		public void stopFlameEffect()
		{
			m_Flame++;
		}

		IEnumerator Burn(float damage, float delay, GameObject attacker, int flame)
		{
			while (true)
			{
				yield return new WaitForSeconds(delay);
				if (flame != m_Flame)
				{
					yield break;
				}
				Hurt(damage, attacker, false);
			}
		}

		public void stormEyeDecreaseHealth(float damage)
		{
			Hurt(damage, null, true);
		}

		public void EnemyHitWithGernade(GameObject attacker, float damage)
		{
			Hurt(damage, attacker, false);
		}

		public void confirmDeath()
		{
			m_Dead = true;
			stopFlameEffect();
		}

		void Hurt(float damage, GameObject attacker, bool storm)
		{
			if (m_Dead)
			{
				return;
			}
			Stats stats = GetComponent<Stats>();
			HealthUI bar = GetComponent<HealthUI>();
			stats.health = System.Math.Max(0, stats.health - (int)damage);
			if (bar != null)
			{
				bar.scaleX = stats.health / m_InitialHealth;
			}
			if (stats.health > 0)
			{
				return;
			}
			confirmDeath();
			PlayerController player = GetComponent<PlayerController>();
			if (player != null && storm)
			{
				player.PlayerDeathStormEye();
			}
			else if (player != null)
			{
				player.PlayerDeath(attacker);
			}
		}
	}
}
