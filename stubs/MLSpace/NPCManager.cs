// Replacement for the MLSpace character and NPC plug-in: the player and the NPCs of the scene.
using System.Collections.Generic;
using UnityEngine;

namespace MLSpace
{
	public class NPCManager : MonoBehaviour
	{
		public Player m_Player;
		public List<NPCScript> npcScripts = new List<NPCScript>();

		public void resetNPCScriptData()
		{
			npcScripts = new List<NPCScript>(FindObjectsOfType<NPCScript>());
		}
	}
}
