// Replacement for the MLSpace character and NPC plug-in: the markers on characters.
using UnityEngine;

namespace MLSpace
{
	public class Player : MonoBehaviour
	{
	}

	public class TPCharacter : MonoBehaviour
	{
		public bool isEnemy;
	}
}
