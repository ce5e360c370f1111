/*
 * Gathers this object's Transform and all of its children's Transforms as spawn points when Start
 * runs.
 */
using UnityEngine;

public class EnemiesSpawnPoints : MonoBehaviour {

    public Transform[] points;

	void Start () {
        GetAllSpawnPoints();
	}


    public void GetAllSpawnPoints()
    {
        points = GetComponentsInChildren<Transform>();
    }
}
