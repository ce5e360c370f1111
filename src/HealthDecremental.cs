/*
 * Once the storm eye has started, this checks the player every stayTime seconds. While isInRadius
 * is false it damages the player and tints the directional light with colors[0]; otherwise it
 * restores colors[1]. isInRadius is public and never written in this class.
 */
using UnityEngine;
using System.Collections;
using MLSpace;
public class HealthDecremental : MonoBehaviour {
	public Color[] colors;
	public Light dirLight;

	public float stayTime = 1.0f;
	public NPCManager npcMngr;
	public float healthDamage = 5.0f;
	public bool isInRadius = true;
	public AreaChange changeArea;
	public GameObject dangerEffact;

	void Start(){
		this.StartCoroutine (healthDecreaseCo ());
	}
	IEnumerator healthDecreaseCo(){
		while(true){
			if (npcMngr.m_Player != null && GameConstants.shouldStartStormEye) {
				if (!isInRadius) {
					PlayerControl plCon = npcMngr.m_Player.gameObject.GetComponent<PlayerControl> ();
					if (plCon) {
						plCon.stormEyeDecreaseHealth (healthDamage);
					}
					setCamLight (false);
				} else {
					setCamLight (true);
				}
			}
			yield return new WaitForSeconds (stayTime);
		}
	}
	/// <summary>
	/// colors needs at least two entries: index 0 is the outside tint and index 1 the normal one.
	/// </summary>
	public void setCamLight(bool isnormal){
		if (isnormal) {
			dirLight.color = colors [1];
		} else {
			dirLight.color = colors [0];
		}
	}
}
