/*
 * Picks a share of the spawn points and a random weapon prefab for each one, stores the choices as
 * index pairs, and instantiates them later. The pairs list can be read and replaced, so a layout
 * made by randomize can be handed to another instance through setWeaponPairs before spawnWeapons
 * runs. Spawn point objects are hidden on Start and serve only as positions.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponAndPlacePair{
	public int weaponNumber; 
	public int positionNumber;
	public WeaponAndPlacePair(int weapon,int position){
		weaponNumber = weapon;
		positionNumber = position;
	}
}
public class WeaponSpawnController : MonoBehaviour {
	public GameObject[] points;
	public GameObject[] weapons;
	public int percentPointsToCover = 50;
	private List<WeaponAndPlacePair> weaponPairs;
	// Use this for initialization
	void Start () {
		weaponPairs = new List<WeaponAndPlacePair> ();
		turnOffMeshes ();
	}
	private void turnOffMeshes(){
		for (int i = 0; i < points.Length; i++) {
			points [i].SetActive (false);
		}
	}
	public void randomize(){
		// The count is truncated, so 50 percent of 7 points gives 3 positions.
		int positions = (int)((percentPointsToCover / 100.0f) * points.Length);
		List<int> pointIndices = new List<int> ();
		int count = 0;
		int pointIndex = 0;
		int weaponIndex = 0;
		// Keeps redrawing until enough distinct indices are found, so percentPointsToCover must
		// not exceed 100 or the loop never ends.
		while (count < positions) {
			pointIndex = Random.Range (0, points.Length);
			if (!pointIndices.Contains (pointIndex)) {
				count++;
				pointIndices.Add (pointIndex);
			}
		}
		for (int i = 0; i < pointIndices.Count; i++) {
			weaponIndex = Random.Range (0, weapons.Length);
			// Weapons may repeat and only points are distinct. Each call to randomize appends to
			// the existing list.
			weaponPairs.Add (new WeaponAndPlacePair (weaponIndex, pointIndices [i]));
		}
	}
	public List<WeaponAndPlacePair> getWeaponPairs(){
		return weaponPairs;
	}
	public void setWeaponPairs(List<WeaponAndPlacePair> pairs){
		weaponPairs = pairs;
	}
	public void spawnWeapons(){
		for (int i = 0; i < weaponPairs.Count; i++) {
			spawnWeapon (weaponPairs [i].weaponNumber, weaponPairs [i].positionNumber);
		}
	}
	private void spawnWeapon(int weaponNum,int positionNum){
		Vector3 pos = points [positionNum].transform.position;
		Instantiate (weapons [weaponNum], pos, weapons [weaponNum].transform.rotation);
	}
}
