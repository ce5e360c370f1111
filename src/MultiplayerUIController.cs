/*
 * Drives the Photon matchmaking flow for a battle: connecting, spawning the local player into a
 * sandbox lobby, counting down to the match, respawning into gameplay, filling the room with bots
 * and sharing weapon spawns. Start turns sandbox mode on and calls onConnect, which disconnects,
 * waits 2 seconds, subscribes MatchMakingCallbacks and connects. Every state string from
 * PhotonEventHandler passes through UpdateConnectionStatusText. RoomJoined spawns the player at a
 * random lobby point and starts countDownTimer. On the master client, a finished countdown or a
 * full room calls startGamePlay, which closes the room, sends the allSetStartGame RPC and shares
 * weapon spawns 5 seconds later. Shared flags and counters live in GameConstants.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using MLSpace;
using System.Collections.Generic;

public class MultiplayerUIController : MonoBehaviour {

	/*Game Play and start game*/
	public BotController botCon;
	/// <summary>
	/// Shows the lobby countdown; MainMenuManger disables it when the player quits or cancels.
	/// </summary>
	public Text timeUpdater;
	public WeaponInfo[] weapons;
	/// <summary>
	/// Spawn points for the real match, while p_points below holds the sandbox lobby points.
	/// </summary>
	public PlanPoints p_pointsGamePlay;

	/*Spawn Points*/
	public PlanPoints p_points;
	private int p_id=2;
	public Text connectedCount;
	public Text connectionStatus;
	public GameObject ConnectButton;
	public GameObject DisconnectButton;

	private PhotonView photonView;

	/// <summary>
	/// Only this object's name is used, as the resource name passed to PhotonNetwork.Instantiate.
	/// </summary>
	public GameObject player;
    public bl_MiniMap miniMap;
    
    public GameObject miniMapUI;
    /// <summary>
    /// The minimap is pointed back at this object when disconnecting.
    /// </summary>
    public GameObject defaultPlayer;

	public GameObject PlayerWithCamGO;
	

	void Start () 
	{
		GameConstants.sandBoxMode = true;
		photonView = GetComponent <PhotonView>().photonView;
		onConnect ();
	}

	public void OffLiveMove()
	{
		Invoke ("startWeaponSpawning", 5);
	}

	/// <summary>
	/// Every client counts the achievement, but only the master closes the room and hides it from
	/// the lobby list so no one else joins. The master then sends the start RPC through the local
	/// player's PhotonView and spawns weapons 5 seconds later.
	/// </summary>
	public void startGamePlay()
	{
		AchievementsManager.Instance.IncrementAchievement(AchievementInfo.AchievementType.ONLINEBATTLESTART, 1);
		if (PhotonNetwork.isMasterClient) {
			PhotonNetwork.room.IsOpen = false;
			PhotonNetwork.room.IsVisible = false;
			GameObject player = GameObject.FindGameObjectWithTag ("Player");
			if (player) {
				PhotonView pView = player.GetComponent<PhotonView> ();
				sendInfoAboutGameStart (pView);
				Invoke ("startWeaponSpawning", 5);
			}
		}
	}

	/// <summary>
	/// Ticks once per second while sandbox mode is on. Only the master decrements gameStartTime, so
	/// at 1 it drops to 0 and starts the match; the master also starts early once the room holds
	/// maxPlayersInRoom. Other clients display whatever value they hold. When sandboxMode turns
	/// false, the loop ends and clears the text.
	/// </summary>
	IEnumerator countDownTimer()
	{
		while (GameConstants.sandBoxMode) {
			if (PhotonNetwork.isMasterClient)
			{
				GameConstants.gameStartTime--;
				if (GameConstants.gameStartTime <= 0) {
					startGamePlay ();
					break;
				} 
				else 
				{
					if (PhotonNetwork.room.PlayerCount >= GameConstants.maxPlayersInRoom) {
						startGamePlay ();
						break;
					} 
					else
					{
						if (GameConstants.gameStartTime < 0) {
							GameConstants.gameStartTime = 0;
						}
					}
				}

			}			
			timeUpdater.text = "Game Starts in: " + GameConstants.gameStartTime.ToString () + " seconds";
			yield return new WaitForSeconds (1);
		}
		timeUpdater.text = string.Empty;
	}


	/// <summary>
	/// Shows the alive count every second until it falls to aliveCountThreshold or below. Then a
	/// living local player is given rank 1 and the match ends through onCancelSpectating; with a
	/// threshold of 1, this happens when one player is left.
	/// </summary>
	public IEnumerator aliveCountObserver()
	{
		while(GameConstants.aliveCount > GameConstants.aliveCountThreshold)
		{
			connectedCount.text = GameConstants.aliveCount.ToString ();
			yield return new WaitForSeconds (1);
		}
		PlayerController player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
		if (player && !player.AmIDead)
		{
			player.playerData.pRank = 1;
		}

		MainMenuManger mainmenu = FindObjectOfType<MainMenuManger> ();
		if (mainmenu) {
			mainmenu.onCancelSpectating ();
		}
	}


	/// <summary>
	/// Master only: randomizes the weapon layout and broadcasts it, so every client spawns the same
	/// weapons.
	/// </summary>
	public void startWeaponSpawning()
	{
		
		if (PhotonNetwork.isMasterClient) {
			WeaponSpawnController weaponCon = FindObjectOfType<WeaponSpawnController> ();
			if (weaponCon) {
				weaponCon.randomize ();
			}
			GameObject player = GameObject.FindGameObjectWithTag ("Player");
			if (player) {
				PhotonView pView = player.GetComponent<PhotonView> ();
				sendInfoToNetwork (pView, weaponCon);
			}
		}
	}

	void sendInfoAboutGameStart(PhotonView p_view)
	{		
		p_view.RPC("allSetStartGame",PhotonTargets.All,new object[]{string.Empty});
	}

	void sendInfoToNetwork(PhotonView p_view, WeaponSpawnController weapnCon)
	{
		string weaponPairsJson = JsonController.GetJSONFromObject (weapnCon.getWeaponPairs ());
		// AllViaServer relays the call through the Photon server, so the sender receives it just
		// as the other clients do.
		p_view.RPC ("spawnWeapons", PhotonTargets.AllViaServer, new object[]{weaponPairsJson });
	}
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// MatchMakingCallbacks is added here only when the delegate already has a handler;
	/// ConnectWithDelay performs its own subscription.
	/// </summary>
	void OnEnable()
	{
		if (PhotonEventHandler.myCallback != null) {
			PhotonEventHandler.myCallback += MatchMakingCallbacks;
		}
	}


	void OnDisable()
	{
		if (PhotonEventHandler.myCallback != null) {
			PhotonEventHandler.myCallback -= MatchMakingCallbacks;
		}
	}

	/// <summary>
	/// Removes every Player-tagged object that has a PhotonView through PhotonNetwork.Destroy, so
	/// the removal reaches the other clients.
	/// </summary>
	void removePlayer()
	{
		GameObject[] players = GameObject.FindGameObjectsWithTag ("Player");

		if (players.Length >0) {
			foreach (var item in players) {
				PhotonView pview = item.GetComponent<PhotonView> ();
				if (pview) {
					PhotonNetwork.Destroy (pview);
				}
			}
		}
	}

	/// <summary>
	/// Cancelling any pending ConnectWithDelay means repeated calls leave only one connect, 2
	/// seconds after the last call.
	/// </summary>
	public void onConnect()
	{
        PhotonNetwork.Disconnect();
        CancelInvoke("ConnectWithDelay");
        Invoke("ConnectWithDelay",2);
	}

    void ConnectWithDelay()
    {
        CentralVariables.GAME_TYPE = CentralVariables.gType.multi;
        CentralVariables.MULTIPLAYER_TYPE = CentralVariables.MP_TYPE.QuickMatch;
        // Removed first, so repeated connects keep one subscription and each event runs once.
        PhotonEventHandler.myCallback -= MatchMakingCallbacks;
        PhotonEventHandler.myCallback += MatchMakingCallbacks;
        PhotonConnectionManager.instance.Connect();
        DisconnectButton.SetActive(true);
        ConnectButton.SetActive(false);
        // GameConstants are reset after the connect request is made, clearing counters from any
        // previous match.
        GameConstants.resetConstants();
    }

	public void onDisconnect()
	{
        // The minimap target is moved off the player before removePlayer destroys it.
        miniMap.m_Target = defaultPlayer;
        miniMapUI.SetActive(false);
		PhotonConnectionManager.instance.DisableConnection();
		DisconnectButton.SetActive(false);
		removePlayer ();
	}

	/// <summary>
	/// The status handler runs first. Then any state whose text contains "Joined" also writes
	/// "Joined" to the status label.
	/// </summary>
	void MatchMakingCallbacks(string state)
	{
		UpdateConnectionStatusText(state);
		if (state.Equals (CentralVariables.CallBacks.OpponentFound)) {
			connectedCount.text = PhotonNetwork.room.playerCount.ToString ();
		}
		if (state.Contains ("Joined")) 
		{
			connectionStatus.text = "Joined";
		}
	}

	/// <summary>
	/// Passes the player info through JSON before spawning, so SpawnOnNetwork receives the same
	/// data a serialized payload would carry.
	/// </summary>
	public void InstantiatePhotonObject(PlayerInfo info)
	{
		string playerJson = JsonController.GetJSONFromObject (info);
		SpawnOnNetwork (playerJson);
	}

	void SpawnOnNetwork(string data)
	{
		// Any existing player is removed first, so each respawn, lobby or match, leaves one local
		// player object.
		removePlayer ();
		PlayerInfo player_data = JsonController.GetValueFromJSON<PlayerInfo> (data);
        GameObject spawnedPlayer =PhotonNetwork.Instantiate(player.name, new Vector3(player_data.x_position, player_data.y_position, player_data.z_position),Quaternion.identity, 0);
        if (!GameConstants.isOffLineMode)
        {
            // Touch input is bound to the new player only in online mode.
            FindObjectOfType<TouchController>().player = spawnedPlayer;
        }
		spawnedPlayer.GetComponent<PlayerController> ().SetPlayer (player_data);
		spawnedPlayer.GetComponent<PlayerController> ().SetPlayerTexture ();

		PlayerBehaviorController behavior = spawnedPlayer.GetComponent<PlayerBehaviorController> ();
		if (behavior) {
			behavior.setPlayerBehavior ();
			behavior.setDefaultBehavior ();
		}
        miniMap.m_Target = spawnedPlayer;
        miniMapUI.SetActive(true);

		SmoothFollow2 smoothFollow = PlayerWithCamGO.GetComponentInChildren<SmoothFollow2>();
		if (smoothFollow) {
			smoothFollow.target = spawnedPlayer.transform;
		}
		PhotonListContainer listContainer = FindObjectOfType<PhotonListContainer> ();
		if (listContainer) {
			listContainer.refreshList ();
		}
		// Input flags and axes are cleared so the new body does not inherit buttons held on the
		// old one.
		resetInputs ();
	}

	void resetInputs()
	{
		InputManager.IsDive = false;
		InputManager.IsPunch = false;
		InputManager.IsBlock = false;
		InputManager.IsJump = false;
		InputManager.IsFiring = false;
		InputManager.SetAxis ("Horizontal", 0);
		InputManager.SetAxis ("Vertical", 0);
		InputManager.SetAxis ("FiringX", 0);
		InputManager.SetAxis ("FiringY", 0);
	}

	/// <summary>
	/// Nothing happens when there are no lobby points. Random.Range with ints excludes the upper
	/// bound, so with 4 points the index is 0 to 3. An empty user name is replaced by a number from
	/// 0 to 59.
	/// </summary>
	void roomJoinedSpawnPlayer()
	{
		
		connectedCount.text = PhotonNetwork.room.PlayerCount.ToString ();
		if (p_points.points.Length > 0) {
			int rand = Random.Range (0, p_points.points.Length);
            string playerName = LeaderBoardManager.Instance.getUserName();
            if (playerName == string.Empty)
                playerName = Random.Range(0,60).ToString();
            PlayerInfo info = new PlayerInfo (playerName,
				p_points.points [rand].position.x, p_points.points [rand].position.y, p_points.points [rand].position.z, rand,PreferenceManager.SelectedCharacter,CharacterInfoManager.Instance.characters[PreferenceManager.SelectedCharacter].specialAbilityType);
            info.isSandBoxPl = true;
            InstantiatePhotonObject (info);
			StartCoroutine (countDownTimer ());
			MainMenuManger mainManu = FindObjectOfType<MainMenuManger> ();
			if (mainManu) {
				mainManu.onGameConnected ();
			}
			if (PhotonNetwork.isMasterClient) {
				// The master starts the alive count at 1, counting itself.
				GameConstants.aliveCount = 1;
			}
			// This flag decides how a later NetworkIssue is handled: end the match, or reload
			// offline.
			GameConstants.isRoomJoined = true;
		}
	}

	IEnumerator checkForInternet()
	{
		while (true) {
			yield return new WaitForSeconds (1);
		}
	}

	public void roomJoinedSpawnPlayerInGame()
	{
		removePlayer ();

		// Turning sandbox mode off ends the countDownTimer loop on its next tick. The player
		// respawns after 2 seconds and bots follow after 5.
		GameConstants.sandBoxMode = false;
		GAManager.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "USM", "Start", "MatchStarted");
		Invoke ("startSpawningPl", 2f);
		Invoke ("spawnBots", 5);

				}

	void startSpawningPl()
	{
		
		connectedCount.text = PhotonNetwork.room.PlayerCount.ToString ();
		if (p_pointsGamePlay.points.Length > 0) {
			int rand = Random.Range (0, p_pointsGamePlay.points.Length);
            string playerName = LeaderBoardManager.Instance.getUserName();
            if (playerName == string.Empty)
                playerName = Random.Range(0, 60).ToString();
            PlayerInfo info = new PlayerInfo (playerName,
				p_pointsGamePlay.points [rand].position.x, p_pointsGamePlay.points [rand].position.y, p_pointsGamePlay.points [rand].position.z, rand, PreferenceManager.SelectedCharacter, CharacterInfoManager.Instance.characters[PreferenceManager.SelectedCharacter].specialAbilityType);
            info.isSandBoxPl = false;
            InstantiatePhotonObject (info);
			GameConstants.shouldStartStormEye = true;
			if (PhotonNetwork.isMasterClient) {
				GameConstants.aliveCount = 1;
			}
		}
	}

	/// <summary>
	/// Master only: fills the room's empty slots with bots. For example, a maximum of 10 with 3
	/// alive gives 7 bots.
	/// </summary>
	void spawnBots()
	{
		if (PhotonNetwork.isMasterClient) {
			int totalBots = GameConstants.maxPlayersInRoom - GameConstants.aliveCount;
			botCon.spawnBots (totalBots);
		}
	}


	/// <summary>
	/// Ends the match as if the player cancelled spectating, then hides the connection status
	/// panel.
	/// </summary>
	void disconnectGame()
	{
		MainMenuManger mainmenu = FindObjectOfType<MainMenuManger> ();
		if (mainmenu) {
			mainmenu.onCancelSpectating ();
			connectionStatus.transform.parent.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Switches to offline mode and loads the OffLineMode scene.
	/// </summary>
	void restartGame()
	{
		GameConstants.isOffLineMode = true;
		SceneManager.LoadScene ("OffLineMode");
		GAManager.Instance.LogDesignEvent ("Photon:Disconnected:OffLineMode");
	}


	void UpdateConnectionStatusText(string state)
	{
		// The latest state is stored globally before it is handled.
		CentralVariables.CallBacks.CurrentState = state;
		if (state.Equals (CentralVariables.CallBacks.Connecting)) {
			GAManager.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "USM", "Start", "Connecting");
		} else if (state.Equals (CentralVariables.CallBacks.WaitingForRoom)) {
			GAManager.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "USM", "Start", "JoiningRoom");
		} else if (state.Equals (CentralVariables.CallBacks.RoomJoined)) {
			GAManager.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "USM", "Start", "RoomJoined");
			// The lobby player is spawned before isOffLineMode is cleared, and on the master the
			// room's player cap is set to maxPlayersInRoom.
			roomJoinedSpawnPlayer ();
			GameConstants.isOffLineMode = false;
			if(PhotonNetwork.isMasterClient)
				PhotonNetwork.room.MaxPlayers = GameConstants.maxPlayersInRoom;
			connectionStatus.gameObject.transform.parent.gameObject.SetActive (false);		
		} else if (state.Equals (CentralVariables.CallBacks.OpponentFound)) {
			connectedCount.text = PhotonNetwork.room.PlayerCount.ToString ();
		} else if (state.Equals (CentralVariables.CallBacks.Disconnected)) {
			connectionStatus.text = " ";
		} else if (state.Equals (CentralVariables.CallBacks.NetworkIssue)) {
			connectionStatus.text = " ";
			// Inside a room, a network issue ends the match after 2 seconds; before joining, it
			// reloads in offline mode after 4 seconds. CancelInvoke keeps repeated issues from
			// stacking up several calls.
			if (GameConstants.isRoomJoined) {
				CancelInvoke ("disconnectGame");
				Invoke ("disconnectGame", 2);
			} else {
				CancelInvoke ("restartGame");
				Invoke ("restartGame", 4);
			}
		} else if (state.Equals (CentralVariables.CallBacks.OpponentDisconneted)) {
			// NPC data is reset a second after an opponent leaves, and the count and player list
			// are refreshed at once.
			Invoke ("resetPlayerCount",1);
			connectedCount.text = PhotonNetwork.room.PlayerCount.ToString ();
			PhotonListContainer listContainer = FindObjectOfType<PhotonListContainer> ();
			if (listContainer) {
				listContainer.refreshList ();
			}
		}
		else if (state.Equals (CentralVariables.CallBacks.BotFound)) {
			connectionStatus.text = "BotFound";
		}
	}

	void resetPlayerCount()
	{
		NPCManager npcManager = FindObjectOfType<NPCManager> ();
		if (npcManager != null) {
			npcManager.resetNPCScriptData ();
		}
	}

	/// <summary>
	/// For each inventory button whose isAvailable returns false, spawns that weapon at a position
	/// that cycles through pos. With 3 positions, button 4 uses pos[1]. An empty array spawns
	/// nothing.
	/// </summary>
	public void spawnAllWeapons(Vector3[] pos)
	{
		if (pos.Length <= 0)
			return;
		MainMenuManger main = FindObjectOfType<MainMenuManger> ();
		if (main) {
			for (int i = 0; i < main.inventoryController.inventoryButtons.Length; i++) {
				if (main.inventoryController.inventoryButtons [i].isAvailable () == false) {
					spawnWeapon (main.inventoryController.inventoryButtons [i].getName (), pos [i % pos.Length]);
				}
			}
		}
	}

	/// <summary>
	/// Spawns the first weapon whose name matches; if none matches, nothing is spawned.
	/// </summary>
	void spawnWeapon(WeaponInfo.weaponName name, Vector3 position)
	{
		for (int i = 0; i < weapons.Length; i++) {
			if (weapons [i].name == name) {
				Instantiate (weapons [i].gameObject, position, Quaternion.identity);
				return;
			}
		}
	}
}
