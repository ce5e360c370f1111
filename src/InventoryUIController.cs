/*
 * Fills inventory slots as weapons are picked up and routes slot selections to the player's gun
 * controller. A pickup takes the first empty slot unless some slot already holds that name. It
 * then links the slot's ammo text into the player's AmmoController, and the first gun ever picked
 * up is selected automatically. Gun choices reach other clients as a buffered weaponChanged RPC,
 * and health choices reach all clients as increaseHealth.
 */
using UnityEngine;
using MLSpace;

public class InventoryUIController : MonoBehaviour {
	public InventoryButtonData[] inventoryButtons;
	public InventoryUIButtonData[] weaponButtons;
	public MainMenuManger menuManager;
	/// <summary>
	/// Counts gun pickups so that only the first one triggers automatic selection.
	/// </summary>
	int count = 0;
	AmmoController ammoController;
	// Use this for initialization
	void Start () {
	}
	public void weaponPickup(WeaponInfo weaponData){
		// The Player-tagged object is looked up on every pickup and must have an AmmoController.
		ammoController = GameObject.FindGameObjectWithTag ("Player").GetComponent<AmmoController> ();
		InventoryButtonData buttonData = availableButton (weaponData.name);
		// Null means either a duplicate name or no free slot, so the pickup is not recorded in the
		// inventory.
		if (!buttonData) {
			return;
		}
		if (weaponData.name == WeaponInfo.weaponName.Pistol) {
			ammoController.pistleCount = buttonData.ammoText;
			ammoController.playerHasPistle = true;

		}
		if (weaponData.name == WeaponInfo.weaponName.AK47) {
			ammoController.assultCount = buttonData.ammoText;
			ammoController.playerHasAssult = true;
		}
		if (weaponData.name == WeaponInfo.weaponName.FireExtinguisher) {
			ammoController.flameThrowerCount = buttonData.ammoText;
			ammoController.playerHasFlameThrower = true;
		}
		if (weaponData.name == WeaponInfo.weaponName.CrossBow) {
			ammoController.crossBowCount = buttonData.ammoText;
			ammoController.playerHasCrossBow = true;
		}
		if (weaponData.name == WeaponInfo.weaponName.Gernade) {
			ammoController.gernadeCount = buttonData.ammoText;
			ammoController.playerHasGernade = true;
		}
		if (weaponData.name == WeaponInfo.weaponName.RocketLauncher) {
			ammoController.rocketCount = buttonData.ammoText;
			ammoController.playerHasRocket = true;
		}
		buttonData.onWeaponSelected(weaponData.category,weaponData.name,weaponData.weaponSprite);
		if (weaponData.category == WeaponInfo.weaponCategory.Health) {
			buttonData.setHealth (weaponData.healthValue);
		} else if (weaponData.category == WeaponInfo.weaponCategory.Gun) {
			count++;
			if (count == 1) {
				buttonData.onSelect ();
			}
		}
	}
	/// <summary>
	/// Works in two passes. First, any slot already holding this name rejects the pickup; then the
	/// first slot with a null sprite is returned. With slots [AK47, empty, empty], a Pistol gets
	/// the second slot and another AK47 gets null.
	/// </summary>
	private InventoryButtonData availableButton(WeaponInfo.weaponName name){
		for(int i = 0;i < inventoryButtons.Length;i++){
			if (inventoryButtons [i].getName () == name) {
				return null;
			}
		}
		for (int i = 0; i < inventoryButtons.Length; i++) {
			if (inventoryButtons [i].isAvailable ()) {
				return inventoryButtons [i];
			}
		}
		return null;
	}
	public void onWeaponSelected(WeaponInfo.weaponCategory category,WeaponInfo.weaponName name){
		inActiveAll ();
		enableSelectedButton (category);
		if (category == WeaponInfo.weaponCategory.Gun) {
			menuManager.gunController.weaponCategoryChanged (name);
			PhotonView pView = menuManager.gunController.GetComponent<PhotonView> ();
			if (pView) {
				string data = JsonController.GetJSONFromObject (name);
				// OthersBuffered makes clients that join later also receive the current weapon,
				// while this client already switched directly above.
				pView.RPC ("weaponChanged", PhotonTargets.OthersBuffered, new object[]{ data });
			}
		}
	}
	public void SetPlayerHealthInOffline(int health){
		Stats stats = menuManager.gunController.GetComponent<Stats> ();
		if (stats && stats.health < 100) {
			stats.health = stats.health + health;
		}
	}
	public int getPlayerHealth(){
		// Falls back to 100 when no Stats is found, which makes InventoryButtonData treat health
		// as full.
		int health = 100;
		Stats stats = menuManager.gunController.GetComponent<Stats> ();
		if (stats) {
			health = stats.health;
		}
		return health;
	}
	public void onHealthSelected(float health){
		PhotonView pView = menuManager.gunController.GetComponent<PhotonView> ();
		if (pView) {
			string data = JsonController.GetJSONFromObject (health);
			// AllBuffered includes this client, so the local increase also runs through the same
			// RPC.
			pView.RPC ("increaseHealth", PhotonTargets.AllBuffered, new object[]{ data });
		}
	}
	private void inActiveAll(){
		for (int i = 0; i < inventoryButtons.Length; i++) {
			inventoryButtons [i].unHighlight ();
		}
		for (int i = 0; i < weaponButtons.Length; i++) {
			weaponButtons [i].gameObject.SetActive (false);
		}
	}
	private void enableSelectedButton(WeaponInfo.weaponCategory category){
		for (int i = 0; i < weaponButtons.Length; i++) {
			if (weaponButtons [i].category == category) {
				weaponButtons [i].gameObject.SetActive (true);
			}
		}
	}
}
