using UnityEngine;

/// <summary>
/// Scene data for one prebuilt story level, read by LevelController.
/// </summary>
public class LevelsDef : MonoBehaviour {

	public GameObject player;

	public PlayerInputController playerInputController;

	public MLSpace.NPCScript[] enemies;

	public bool isAllowZone;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
