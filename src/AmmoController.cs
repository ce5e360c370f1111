using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's ammo per weapon. Pick-ups add the increments; InventoryUIController hands over a
/// counter text for each weapon the player has, and every frame shows that weapon's ammo in it.
/// </summary>
public class AmmoController : MonoBehaviour
{
	public int AmmoCount;
	public int AmmoIncrement = 30;
	public int pistleAmmo;
	public int pistleAmmoIncrement = 12;
	public int RocketAmmo;
	public int RocketAmmoIncrement = 3;
	public int GernadeAmmo;
	public int GernadeAmmoIncrement = 3;
	public int CrossBowAmmo;
	public int CrossBowAmmoIncrement = 10;
	public int flameThrowerAmmoCount;
	public int flameThrowerAmmoIncrement = 100;

	public Text assultCount;
	public Text pistleCount;
	public Text rocketCount;
	public Text gernadeCount;
	public Text crossBowCount;
	public Text flameThrowerCount;

	public bool playerHasAssult;
	public bool playerHasPistle;
	public bool playerHasRocket;
	public bool playerHasGernade;
	public bool playerHasCrossBow;
	public bool playerHasFlameThrower;

	private void Update()
	{
		ShowAmmo(playerHasAssult, assultCount, AmmoCount);
		ShowAmmo(playerHasPistle, pistleCount, pistleAmmo);
		ShowAmmo(playerHasRocket, rocketCount, RocketAmmo);
		ShowAmmo(playerHasGernade, gernadeCount, GernadeAmmo);
		ShowAmmo(playerHasCrossBow, crossBowCount, CrossBowAmmo);
		ShowAmmo(playerHasFlameThrower, flameThrowerCount, flameThrowerAmmoCount);
	}

	private static void ShowAmmo(bool hasWeapon, Text counter, int ammo)
	{
		if (hasWeapon)
		{
			counter.text = ammo.ToString();
		}
	}
}
