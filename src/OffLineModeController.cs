/*
 * Drives an offline match. Two seconds after start it sets the shared GameConstants up for ten
 * enemies and turns on local input. It then polls once a second, copying the counts into the HUD
 * and player data. When no enemies are left, it hands over to the menu manager's game-complete
 * flow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;




public class OffLineModeController : MonoBehaviour
{



	public PlayerController playerController;

	public PlayerInputController playerInputController;

	


	public Text enemyCount;
	public Text killCount;

	/// <summary>
	/// Cleared on completion, which ends the polling loop.
	/// </summary>
	private bool isUpdating = true;

	IEnumerator Start ()
	{ 

		yield return new WaitForSeconds (2f);

		GameConstants.isOffLineMode = true;
		GameConstants.aliveCount = 10;
		GameConstants.sandBoxMode = false;
		GameConstants.playerKillCount = 0;
		playerInputController.isLocal = true;

		enemyCount.text = "10";


		StartCoroutine (UpdateDelay());

	}


	// Update is called once per frame
	void Update ()
	{



	


	}

	IEnumerator UpdateDelay ()
	{

		yield return new WaitForEndOfFrame();

		while (isUpdating) {

			yield return new WaitForSeconds (1f);


			enemyCount.text = GameConstants.aliveCount.ToString ();

			killCount.text = GameConstants.playerKillCount.ToString ();

			// The player's rank follows the number of enemies still alive.
			playerController.playerData.pRank = GameConstants.aliveCount;
			playerController.playerData.pScore = GameConstants.playerKillCount;

			if (GameConstants.aliveCount == 0) {

				playerController.playerData.pRank = 1;


				MainMenuManger mainControl = FindObjectOfType<MainMenuManger> ();
				mainControl.hud.SetActive (false);
				mainControl.GameComplete ();

                isUpdating = false;

			} 

		} 





	}




}
