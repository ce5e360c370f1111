/*
 * Tracks who is inside this trigger volume: entering sets the player's HealthDecremental flag or
 * an enemy NPC's isBotInRadius flag, and leaving clears it.
 */
using UnityEngine;

public class CollisionObserver : MonoBehaviour
{
    public HealthDecremental healthDec;

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            healthDec.isInRadius = true;
        }

        // NPCs that are not enemies keep their flag unchanged.
        if (other.CompareTag("NPC") && other.gameObject.GetComponent<MLSpace.NPCScript>().isEnemy)
        {
            other.gameObject.GetComponent<MLSpace.NPCScript>().isBotInRadius = true;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            healthDec.isInRadius = false;
        }

        if (other.CompareTag("NPC") && other.gameObject.GetComponent<MLSpace.NPCScript>().isEnemy)
        {
            other.gameObject.GetComponent<MLSpace.NPCScript>().isBotInRadius = false;
        }
    }
}
