/*
 * Tracks which WeaponInfo in guns is this player's active weapon and switches its object and
 * FireController on and off while firing. Weapon changes arrive either locally from the inventory
 * UI or remotely through the weaponChanged RPC. Both are resolved by name, switch the animation
 * set through HashIDs, and show the joystick only for the owning PhotonView. Health kits arrive
 * through the increaseHealth RPC, which updates Stats and the health bar.
 */
using UnityEngine;
using MLSpace;

public class InventoryGunController : MonoBehaviour {
	public GameObject gun;
	public FireController fireController;
	public int currentIndex = -1;
	public WeaponInfo[] guns;
	private PhotonView p_view;
	private MainMenuManger menu;
	private float flameThrowerRate = 1.0f;
	public HealthUI healthUI;
	private float useFlameThrower = 0.0f;

	// Use this for initialization
	void Start () {
		menu = GameObject.FindObjectOfType<MainMenuManger>();
		p_view = GetComponent<PhotonView> ();
		if (guns.Length > 0) {
			// The first entry of guns becomes the default weapon, so the order of the array
			// matters.
			weaponCategoryChanged (guns [0].name);
		}
	}
	public void firingStatus(bool isFiring){
		if (isFiring) {
			gun.SetActive (true);
			fireController.setCylinder (true);
			fireController.fireBullets ();
		} else {
			fireController.setCylinder (false);
			gun.SetActive (false);
		}
	}
	[PunRPC]
	public void weaponChanged(string data){
		WeaponInfo.weaponName weapon = JsonController.GetValueFromJSON<WeaponInfo.weaponName> (data);
		weaponCategoryChanged (weapon);
	}
	[PunRPC]
	public void increaseHealth(string data){
		float amount = JsonController.GetValueFromJSON<float> (data);
		Stats stats = GetComponent<Stats> ();
		GameUtils.IncreaseHealth (stats, amount);
		if (healthUI) {
			// The bar scale is current health over initial health, so 50 of 100 gives 0.5.
			float healthVal = (float)stats.health / (float)GetComponent<PlayerControl> ().m_InitialHealth;
			healthUI.scaleX = healthVal;
		}
	}
	public void weaponCategoryChanged(WeaponInfo.weaponName weapon){
		for (int i = 0; i < guns.Length; i++) {
			if (guns [i].name == weapon) {
				gun = guns [i].gameObject;
				fireController = guns [i].fireController;
				currentIndex = i;
				if (weapon == WeaponInfo.weaponName.AK47) {
					HashIDs.toShooting ();
					setJoyStick (true);
				}else if(weapon == WeaponInfo.weaponName.FireExtinguisher){
					HashIDs.toFlameThrower ();
					setJoyStick (true);
				}else if(weapon == WeaponInfo.weaponName.Pistol){
					HashIDs.toPistol();
					setJoyStick (true);
				}else if(weapon == WeaponInfo.weaponName.Temp){
					// Temp hides the joystick. A name not found in guns leaves gun, fireController
					// and currentIndex unchanged.
					setJoyStick (false);
				}else if(weapon == WeaponInfo.weaponName.CrossBow){
					HashIDs.toCrossBow();
					setJoyStick (true);
				}else if(weapon == WeaponInfo.weaponName.Gernade){
					HashIDs.toGernade();
					setJoyStick (true);
				}else if(weapon == WeaponInfo.weaponName.RocketLauncher){
					HashIDs.toRocketLauncher();
					setJoyStick (true);
				}
				return;
			}
		}
	}
	private void setJoyStick(bool status){
		if (p_view.isMine) {
			menu.joyStick.SetActive (status);
		}
	}
	public void SetWeaponBasedOnIndex(int index){
		// Swaps the gun objects without touching HashIDs or the joystick, and index must lie
		// within guns.
		if (index == currentIndex) {
			return;
		}
		currentIndex = index;
		gun = guns [currentIndex].gameObject;
		fireController = guns [currentIndex].fireController;
	}

}
