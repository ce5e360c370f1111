/*
 * Runs a single mission scene: it either activates one of the hand-built levels or spawns a player
 * and waves of enemies at random points, then points the camera, minimap, menu manager and input
 * at the chosen player. The shared GameConstants fields carry the state. selectedLevel picks which
 * path runs, and aliveCount is seeded by the spawn code and watched by a polling coroutine that
 * ends the mission. Player input is switched on two seconds after setup through a delayed Invoke,
 * and on the spawning path the enemies arrive after the same delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CnControls;

public class LevelController : MonoBehaviour {


	public HudContol hud;

	/// <summary>
	/// Hand-built levels, indexed by selectedLevel minus one, so level 1 is element 0.
	/// </summary>
	public GameObject[] levels;
	public PlayerInputController playerInputController;
	public SmoothFollow2 camFollow;
	public MLSpace.NPCGuardZone guardsZone;
	public MainMenuManger mainMenuManager;
	public PlayerController playerController;
	/// <summary>
	/// Only EnableLevel assigns this, from the active level, so it stays null on the spawning path.
	/// </summary>
	private LevelsDef levelDef;
	/// <summary>
	/// Spawn points for generated levels. SpawnPlayer and SpawnEnemies pick a random index into
	/// them for each object, so each array needs at least one point.
	/// </summary>
	public EnemiesSpawnPoints enemiesProgressiveLevelPos;
	public PlanPoints playerProgressiveLevelPos;
	public GameObject spawnPlayer;
	/// <summary>
	/// The first wave picks this prefab with a 2 in 5 chance and spawnEnemy2 otherwise, while the
	/// second wave uses only this one.
	/// </summary>
	public GameObject spawnEnemy;
	public GameObject spawnEnemy2;


	public Text enemyCount;
	public Text playerKillCount;

	public SimpleJoystick joystick;

	

	public bl_MiniMap miniMap;
	public GameObject miniMapObj;

	/// <summary>
	/// Seconds left on the countdown, which EnableTimer lowers by one each second.
	/// </summary>
	public float MinTime = 30;
	
	// Use this for initialization

	void Start () {
		// Every HUD button and the joystick are put back to released and the kill count is zeroed,
		// so play starts from a neutral state.
		hud.OnPunchUp ();
		hud.OnJumpButtonUp ();
		hud.OnFiringButtonUp ();
		hud.OnBlockUp ();
		hud.OnDiveUp ();
		joystick.Reset ();
		GameConstants.playerKillCount = 0;

		// Levels below progressiveLevel are hand-built and only need activating. progressiveLevel
		// and every level above it are generated by spawning.
		if (GameConstants.selectedLevel < GameConstants.progressiveLevel) {

			EnableLevel ();

		} else {

			StartProgressiveLevel ();
			
		}

		StartCoroutine (UpdateDelay ());





	}

	void Update () {
	



	}

	/// <summary>
	/// Polling starts only after two seconds. After that it refreshes both counters and checks for
	/// completion once per frame.
	/// </summary>
	IEnumerator UpdateDelay () {



		yield return new WaitForSeconds (2f);

		while (true) {

			yield return new WaitForEndOfFrame ();

			playerKillCount.text = GameConstants.playerKillCount.ToString ();

			enemyCount.text = GameConstants.aliveCount.ToString ();

			// Mission 1 never completes through this check, even with no enemies left.
			if (GameConstants.aliveCount == 0 && GameConstants.selectedLevel != 1) {

				miniMapObj.SetActive (false);
				playerController.GetComponent<MLSpace.HealthUI> ().enabled = false;
				DeatroyHealthBars ();

				yield return new WaitForSeconds (3f);

				// This moves aliveCount off zero so the completion block does not run again on the
				// next frame.
				GameConstants.aliveCount = 99;

				playerController.playerData.pRank = 1;


				MainMenuManger mainControl = FindObjectOfType<MainMenuManger>();
				mainControl.hud.SetActive (false);
				mainControl.player = playerController;
				MenuManager.Instance.LoadMenu (MenuManager.MenuStates.LEVELCOMPLETE);

				AchievementsManager.Instance.IncrementAchievement( AchievementInfo.AchievementType.LEVELS , 1);
				
				GAManager.Instance.LogProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Start, "USM", "Missions", "Mission" + GameConstants.selectedLevel + "Success", 0);
					

				FindObjectOfType<TutorialScript> ().LeaderBoard.SetActive (true);
				hud.gameObject.SetActive (false);

			}

		}

		


	}

	public void DeatroyHealthBars(){
	

		GameObject[] healthBars = GameObject.FindGameObjectsWithTag ("HealthBars");

		foreach(GameObject healthbar in healthBars){

			Destroy (healthbar);
		
		}

	
	}
	
	public void EnableLevel(){


		// selectedLevel must be between 1 and levels.Length, or this index is out of range.
		levels [GameConstants.selectedLevel - 1].SetActive (true);
		levelDef = levels [GameConstants.selectedLevel - 1].GetComponent<LevelsDef>();
		// The level's own player object becomes the controlled player, and the minimap, gun
		// controller and camera are all pointed at it.
		playerController = levelDef.player.GetComponent<PlayerController> ();

		miniMap.SetTarget (levelDef.player);

		mainMenuManager.gunController = levelDef.player.GetComponent<InventoryGunController>();

		camFollow.Target = levelDef.player.transform;

		camFollow.target = levelDef.player.transform;

		playerInputController = levelDef.playerInputController;

		EnableEnemies ();

		StartCoroutine (EnableTimer ());



		// Input stays off for two seconds after the level appears.
		Invoke ("EnablePlayerMovement",2f);

		GAManager.Instance.LogProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Start, "USM", "Missions", "Mission"+ GameConstants.selectedLevel+"Start", 0);

	}

	public void EnableEnemies(){


		// aliveCount counts every listed enemy, whether or not the zone is used.
		GameConstants.aliveCount = levelDef.enemies.Length;
		// Only zone levels show their enemies on the minimap and hand them to the shared guard
		// zone.
		if (levelDef.isAllowZone) {

			foreach (MLSpace.NPCScript n in levelDef.enemies) {
				
				n.GetComponent<bl_MiniMapItem> ().enabled = true;
				guardsZone.npc_list.Add (n);

			}
		
			guardsZone.playerInZone = true;

		}


	}

	/// <summary>
	/// From 30, MinTime reaches 0 after about 30 seconds. A value of zero or below ends the loop at
	/// once.
	/// </summary>
	IEnumerator EnableTimer(){

		while (MinTime > 0) {

			MinTime--;
		
			yield return new WaitForSeconds (1f);
		
		}

		yield return new WaitForEndOfFrame();

	}

	/// <summary>
	/// This is called by name through Invoke, so renaming it breaks the delayed calls.
	/// </summary>
	public void EnablePlayerMovement() {

		playerInputController.isLocal = true;
		GameConstants.sandBoxMode = false;
		GameConstants.isOffLineMode = true;

	}

		


	#region Progressive Level
	public void StartProgressiveLevel(){

		SpawnPlayer ();

	}

	public void SpawnPlayer(){

		// Random.Range on ints excludes the upper bound, so any valid point index can come out.
		int randomSpawnpoint = UnityEngine.Random.Range (0, playerProgressiveLevelPos.points.Length);


		float angle =  UnityEngine.Random.Range(0, 360);

		Quaternion rotQ = playerProgressiveLevelPos.points[randomSpawnpoint].localRotation;
		rotQ.y = angle;

		GameObject player = Instantiate (spawnPlayer, playerProgressiveLevelPos.points[randomSpawnpoint].position, Quaternion.Euler(0, rotQ.y, 0));

		miniMap.SetTarget (player);

		SetPlayerData (player);

	}

	/// <summary>
	/// Points the controller field, gun controller, camera and input at a freshly spawned player.
	/// It then schedules the enemies and player movement for two seconds later.
	/// </summary>
	public void SetPlayerData(GameObject player){

		playerController = player.GetComponent<PlayerController> ();

		mainMenuManager.gunController = player.GetComponent<InventoryGunController>();

		camFollow.Target = player.transform;

		camFollow.target = player.transform;

		playerInputController = player.GetComponent<PlayerInputController>();

		// aliveCount is held at 1 until SpawnEnemies writes the real count, so the completion
		// check cannot see zero in the meantime.
		GameConstants.aliveCount = 1;

		Invoke ("SpawnEnemies",2f);

		Invoke ("EnablePlayerMovement",2f);

	}

	public void SpawnEnemies(){
	
		// Enemy count grows by two every two levels past progressiveLevel: with a start count of
		// 6, diffs 0 and 1 give 6, diffs 2 and 3 give 8.
		int levelDiff = (GameConstants.selectedLevel - GameConstants.progressiveLevel);

		int levelincress = 0;


		if((levelDiff)%2 == 0){

			
			levelDiff = levelDiff+GameConstants.progressiveLevelEnemyStartCount;

		} else {
			
			levelDiff = levelDiff - 1;

			levelDiff = levelDiff+GameConstants.progressiveLevelEnemyStartCount;

		}

			
		// The health bonus steps in tens of the unclamped count: 14 gives 10 and 9 gives 0. Damage
		// gets a tenth of the bonus, so a bonus of 10 adds 1.
		levelincress = levelDiff / 10;

		levelincress *= 10;

		// A wave never has more than 12 enemies, however high the level.
		if (levelDiff > 12) {

			levelDiff = 12;

		}

		for (int i = 0; i < levelDiff; i++) {

			int randomSpawnpoint = UnityEngine.Random.Range (0, enemiesProgressiveLevelPos.points.Length);

			float angle =  UnityEngine.Random.Range(0, 360);

			Quaternion rotQ = enemiesProgressiveLevelPos.points[randomSpawnpoint].localRotation;

			GameObject childObj;



			// Random.Range(0, 5) returns 0 to 4, so only 0 and 1 pick spawnEnemy.
			if (UnityEngine.Random.Range (0, 5) < 2) {


				childObj = Instantiate (spawnEnemy, enemiesProgressiveLevelPos.points [randomSpawnpoint].position, Quaternion.Euler (0, rotQ.eulerAngles.y, 0));


			} else {


				childObj = Instantiate (spawnEnemy2, enemiesProgressiveLevelPos.points [randomSpawnpoint].position, Quaternion.Euler (0, rotQ.eulerAngles.y, 0));

			}


			childObj.GetComponent<MLSpace.Stats> ().health = childObj.GetComponent<MLSpace.Stats> ().health + levelincress;
			childObj.GetComponent<MLSpace.Stats> ().damage = childObj.GetComponent<MLSpace.Stats> ().damage + levelincress/10;
			childObj.GetComponent<bl_MiniMapItem> ().enabled = true;
			// Each first-wave enemy is registered with the guard zone, and the zone is told the
			// player is inside.
			childObj.GetComponent<MLSpace.NPCScript> ().guardZone = guardsZone;
			guardsZone.npc_list.Add (childObj.GetComponent<MLSpace.NPCScript> ());
			guardsZone.playerInZone = true;

		}

		// The bonus is worked out again from the already clamped count. For example, 12 gives 10
		// and 9 gives 0.
		levelincress = levelDiff / 10;

		levelincress *= 10;

		if (levelDiff > 12) {

			levelDiff = 12;

		}

		// The second wave has the same size and gets the stat bonuses. It gets no minimap or
		// guard-zone setup.
		for (int i = 0; i < levelDiff; i++) {


			int randomSpawnpoint = UnityEngine.Random.Range (0, enemiesProgressiveLevelPos.points.Length);

			float angle =  UnityEngine.Random.Range(0, 360);

			Quaternion rotQ = enemiesProgressiveLevelPos.points[randomSpawnpoint].localRotation;

			GameObject childObj = Instantiate (spawnEnemy, enemiesProgressiveLevelPos.points[randomSpawnpoint].position, Quaternion.Euler(0, rotQ.eulerAngles.y, 0));



			childObj.GetComponent<MLSpace.Stats> ().health = childObj.GetComponent<MLSpace.Stats> ().health + levelincress;
			childObj.GetComponent<MLSpace.Stats> ().damage = childObj.GetComponent<MLSpace.Stats> ().damage + levelincress/10;

		}

		// Both waves are counted, so the level completes only when every spawned enemy is dead.
		GameConstants.aliveCount = levelDiff * 2;
	
	}


	#endregion




}
