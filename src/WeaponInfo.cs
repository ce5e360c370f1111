/*
 * Describes one weapon or pickup and handles its collection. When a Player touches it, it goes to
 * the inventory, counts toward the pickup achievement, hides itself, adds the matching ammo
 * increment, plays a pickup sound and spawns the "pickUp" resource above the player. A friendly
 * NPC gets the same ammo, sound and effect, but no inventory entry or achievement. An enemy NPC
 * only hides it. The FireController's player is set to the collider's object in the NPC case and
 * in the Player case.
 */
using UnityEngine;
using MLSpace;

public class WeaponInfo : MonoBehaviour {
	public enum weaponCategory{
		Gun = 0,Knife = 1, Health = 2
	}
	public enum weaponName{
		/// <summary>
		/// Unity stores enum fields by their number, so renumbering these changes which weapon
		/// existing assets refer to. Temp is the empty-slot marker used by the inventory.
		/// </summary>
		Temp = 0,AK47 = 1,Pistol = 2,RampuriChaku = 3,FireExtinguisher = 4,HealthKit = 5,RocketLauncher = 6,Gernade = 7,CrossBow = 8
	}
	public weaponCategory category;
	public weaponName name;
	public FireController fireController;
	public Sprite weaponSprite;
	/// <summary>
	/// The amount a kit restores online; the offline path uses a fixed 20 instead.
	/// </summary>
	public float healthValue = 20;


	void OnTriggerEnter(Collider col){
		if (col.CompareTag ("Player")) {
			MainMenuManger mainMenu = GameObject.FindObjectOfType<MainMenuManger> ();
			// This is set before the mainMenu check, so the FireController gets the player even
			// when no menu exists and the pickup stays active.
			fireController.player = col.gameObject;
			if (mainMenu) {
				mainMenu.inventoryController.weaponPickup (this);
				AchievementsManager.Instance.IncrementAchievement (AchievementInfo.AchievementType.PICKUPS,1);
				// Deactivating the object does not end this method, so the ammo, sound and effect
				// steps below still run.
				gameObject.SetActive (false);
				if(name == weaponName.AK47){
					col.GetComponent<AmmoController> ().AmmoCount = col.GetComponent<AmmoController> ().AmmoCount + col.GetComponent<AmmoController> ().AmmoIncrement;
					GameConstants.tutorialIncremental++;
				}
				if(name == weaponName.Pistol){
					col.GetComponent<AmmoController> ().pistleAmmo = col.GetComponent<AmmoController> ().pistleAmmo + col.GetComponent<AmmoController> ().pistleAmmoIncrement;
				}
				if(name == weaponName.RocketLauncher){
					col.GetComponent<AmmoController> ().RocketAmmo = col.GetComponent<AmmoController> ().RocketAmmo + col.GetComponent<AmmoController> ().RocketAmmoIncrement;
				}
				if(name == weaponName.Gernade){
					col.GetComponent<AmmoController> ().GernadeAmmo = col.GetComponent<AmmoController> ().GernadeAmmo + col.GetComponent<AmmoController> ().GernadeAmmoIncrement;
				}
				if(name == weaponName.CrossBow){
					col.GetComponent<AmmoController> ().CrossBowAmmo = col.GetComponent<AmmoController> ().CrossBowAmmo + col.GetComponent<AmmoController> ().CrossBowAmmoIncrement;
				}
				if (name == weaponName.FireExtinguisher) {
					col.GetComponent<AmmoController> ().flameThrowerAmmoCount = col.GetComponent<AmmoController> ().flameThrowerAmmoCount + col.GetComponent<AmmoController> ().flameThrowerAmmoIncrement;
				}
				// HealthKit and FireExtinguisher share one sound and every other name plays
				// gunPickUp, so the collider needs a PlayerController.
				if (name == weaponName.HealthKit || name ==  weaponName.FireExtinguisher) {
					col.gameObject.GetComponent<PlayerController> ().healthAndFireExtinguisherPickUp.Play ();
				}else{
					col.gameObject.GetComponent<PlayerController> ().gunPickUp.Play ();
				}
				Vector3 loc = col.gameObject.transform.position;
				loc.y = loc.y + 1;
				Instantiate (Resources.Load ("pickUp"), loc, Quaternion.identity);
			}
		} else if (col.CompareTag ("NPC")) {
			fireController.player = col.gameObject;
			// Enemy NPCs skip all rewards but still hide the pickup below, so the item is consumed
			// either way.
			if (!col.gameObject.GetComponent<TPCharacter> ().isEnemy) {
				if(name == weaponName.AK47){
					col.GetComponent<AmmoController> ().AmmoCount = col.GetComponent<AmmoController> ().AmmoCount + col.GetComponent<AmmoController> ().AmmoIncrement;
				}
				if(name == weaponName.Pistol){
					col.GetComponent<AmmoController> ().pistleAmmo = col.GetComponent<AmmoController> ().pistleAmmo + col.GetComponent<AmmoController> ().pistleAmmoIncrement;
				}
				if(name == weaponName.RocketLauncher){
					col.GetComponent<AmmoController> ().RocketAmmo = col.GetComponent<AmmoController> ().RocketAmmo + col.GetComponent<AmmoController> ().RocketAmmoIncrement;
				}
				if(name == weaponName.Gernade){
					col.GetComponent<AmmoController> ().GernadeAmmo = col.GetComponent<AmmoController> ().GernadeAmmo + col.GetComponent<AmmoController> ().GernadeAmmoIncrement;
				}
				if(name == weaponName.CrossBow){
					col.GetComponent<AmmoController> ().CrossBowAmmo = col.GetComponent<AmmoController> ().CrossBowAmmo + col.GetComponent<AmmoController> ().CrossBowAmmoIncrement;
				}
				if (name == weaponName.FireExtinguisher) {
					col.GetComponent<AmmoController> ().flameThrowerAmmoCount = col.GetComponent<AmmoController> ().flameThrowerAmmoCount + col.GetComponent<AmmoController> ().flameThrowerAmmoIncrement;
				}
				if (name == weaponName.HealthKit || name ==  weaponName.FireExtinguisher) {
					col.gameObject.GetComponent<PlayerController> ().healthAndFireExtinguisherPickUp.Play ();
				}else{
					col.gameObject.GetComponent<PlayerController> ().gunPickUp.Play ();
				}
				Vector3 loc = col.gameObject.transform.position;
				loc.y = loc.y + 1;
				Instantiate (Resources.Load ("pickUp"), loc, Quaternion.identity);
			}
			gameObject.SetActive (false);
		}
	}
}
