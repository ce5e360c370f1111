/*
 * Holds the spawn point transforms that the level controller picks from at random.
 */
using UnityEngine;

public class PlanPoints : MonoBehaviour {

	public Transform[] points;

}
