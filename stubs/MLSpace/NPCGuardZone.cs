// Replacement for the MLSpace character and NPC plug-in: the NPCs a zone guards.
using System.Collections.Generic;
using UnityEngine;

namespace MLSpace
{
	public class NPCGuardZone : MonoBehaviour
	{
		public List<NPCScript> npc_list = new List<NPCScript>();
		public bool playerInZone;
	}
}
