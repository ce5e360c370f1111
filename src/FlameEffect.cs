/*
 * Applies flame damage to friendly characters that enter this trigger and reports enemy contacts
 * to their NPC script. Leaving the trigger stops the flame effect on any tagged character that has
 * a PlayerControl.
 */
using UnityEngine;
using MLSpace;

public class FlameEffect : MonoBehaviour {
	public GameObject attackerObj;
	public float delayTime = 1;
	public float damage = 5.0f;
	public void OnTriggerEnter(Collider other){
		if (other.CompareTag ("NPC") || other.CompareTag ("Player")) {
			// Every NPC- or Player-tagged collider must carry a TPCharacter, because its isEnemy
			// flag picks the branch.
			if (!other.GetComponent<TPCharacter>().isEnemy) {
				PlayerControl plCon = other.gameObject.GetComponent<PlayerControl> ();
				if (plCon && attackerObj != null) {
					plCon.startFlameEffect (damage, delayTime, attackerObj);
				}
			} else {
				other.gameObject.GetComponent<NPCScript> ().EnemyHitWithBullet (attackerObj);
			}
		}
	}
	public void OnTriggerExit(Collider other){
		if (other.CompareTag ("NPC") || other.CompareTag ("Player")) {
			PlayerControl plCon = other.gameObject.GetComponent<PlayerControl> ();
			if (plCon) {
				plCon.stopFlameEffect ();
			}
		}
	}
}
