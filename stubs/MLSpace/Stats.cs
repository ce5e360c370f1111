// Replacement for the MLSpace character and NPC plug-in: a character's health and punch damage.
using UnityEngine;

namespace MLSpace
{
	public class Stats : MonoBehaviour
	{
		public int health = 100;
		public int damage = 10;
	}
}
