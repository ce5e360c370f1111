/*
 * Backs one inventory slot holding a weapon or health kit and its sprite. Selecting a gun slot
 * forwards the choice to the InventoryUIController and highlights the slot. Selecting a health
 * slot spends the kit and clears the slot. A null weaponSprite marks the slot as empty.
 */
using UnityEngine;
using UnityEngine.UI;
using MLSpace;

public class InventoryButtonData : MonoBehaviour {
	public Text healthText;
	public Sprite defaultImage;
	private WeaponInfo.weaponCategory category;
	private WeaponInfo.weaponName selectedWeapon;
	private Sprite weaponSprite;
	private float healthVal;
	public Image image;
	public GameObject highlightSprite;
	public InventoryUIController inventoryController;
	public Text ammoText;

	// Use this for initialization
	void Start () {
		// Temp is the empty-slot name, and availableButton compares each pickup against getName,
		// so an empty slot matches no real weapon.
		selectedWeapon = WeaponInfo.weaponName.Temp;
	}
	public void onWeaponSelected(WeaponInfo.weaponCategory weaponCategory, WeaponInfo.weaponName weaponName,Sprite sprite){
		category = weaponCategory;
		selectedWeapon = weaponName;
		weaponSprite = sprite;
		image.sprite = weaponSprite;
	}

	public void setHealth(float health){
		healthVal = health;
	}
	private void healthIsUsed(){
		category = WeaponInfo.weaponCategory.Gun;
		selectedWeapon = WeaponInfo.weaponName.Temp;
		weaponSprite = null;
		image.sprite = defaultImage;

	}
	public bool isAvailable(){
		return weaponSprite == null;
	}
	public WeaponInfo.weaponName getName(){
		return selectedWeapon;
	}
	public void unHighlight(){
		highlightSprite.SetActive (false);
	}
	private void highlight(){
		highlightSprite.SetActive (true);
	}
	public void onSelect(){
		if (weaponSprite == null) {
			return;
		}
		if (category == WeaponInfo.weaponCategory.Gun) {
			inventoryController.onWeaponSelected (category, selectedWeapon);
			highlight ();
		} else if (category == WeaponInfo.weaponCategory.Health) {
			// A kit is refused when health is exactly 100. In that case the message is shown and
			// any pending hideText is cancelled, so the new message stays for the full 5 seconds.
			if (inventoryController.getPlayerHealth() != 100) {
				if(!GameConstants.isOffLineMode){
					inventoryController.onHealthSelected (healthVal);
				}else{
					// Offline, a kit adds a fixed 20 instead of healthVal.
					inventoryController.SetPlayerHealthInOffline (20);
				}
				healthIsUsed ();
				hideText ();
			} else {
				healthText.text = "Health Already 100%";
				CancelInvoke ("hideText");
				Invoke("hideText",5);
			}
		}
	}
	private void hideText(){
		healthText.text = string.Empty;
	}
}
public class healthKitData{
	private WeaponInfo.weaponName name;
	private float health;
}
