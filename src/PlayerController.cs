/*
 * Runs one networked player's life cycle over Photon RPCs. The owning client sends its PlayerInfo
 * to all clients two seconds after Start, and every copy applies name, texture and ability in
 * setValues. When the player is killed, PlayerDeath asks the attacker's copies to add a score and
 * merge kill lists, then GameEndCall broadcasts GameEnd. The owner handles that once, hands its
 * weapon positions to spawnAllWeapons and triggers confirmDeath on every client, which locks input
 * and lowers the master's alive count. Kill lists also drive spectating: each victim in the
 * killer's list is sent the killer's view ID through iAmYouKiller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using System.Linq;
using System;
using UnityStandardAssets.Utility;

public class PlayerController : MonoBehaviour
{

    #region ScriptVariablesList

    public AudioSource gunPickUp;
    public AudioSource healthAndFireExtinguisherPickUp;
    public AudioSource death;

    public Transform[] spawnList;

    public Material[] p_materials;
    public SkinnedMeshRenderer mainMeshRederer;

    public Texture[] p_text;

    public Material MainPlayerMaterial;
    /// <summary>
    /// World positions copied from spawnList in Start; stays null when spawnList is empty, and
    /// GameEnd checks for that before spawning weapons.
    /// </summary>
    Vector3[] weaponSpawningPos;

    public PlayerBehaviorController pl_behav;

    public PhotonView p_view;

    public PlayerInfo playerData;

    public TextMesh infoUI; // this player name or ID
    public bool thisWasLastOpponent;
    /// <summary>
    /// Guards GameEnd so the owner handles its own death only once; AmIDead, by contrast, is set on
    /// every copy in confirmDeath and read in OnDestroy.
    /// </summary>
    bool isDead = false;
    string playerName;
    public bl_MiniMapItem miniMapItem;
    PhotonListContainer playersList;

    public bool AmIDead;

    public FireController GernadeFireController;
    public FireController CrossBowFireController;
    public FireController RocketFireController;
    bool isObserverStarted;

    MLSpace.Stats stat;

    /// <summary>
    /// Lets the master decrement aliveCount at most once for this player object, even if
    /// confirmDeath arrives again.
    /// </summary>
    bool receiveDeathRPC;
    #endregion

    #region ScriptFunctionsList

    void Start()
    {
        if (p_view.isMine)
        {
       
            Invoke("CallPhoton", 2);
        }

        
        cacheWeaponSpawnPositions();
        // Used to map view ID strings to PhotonViews for spectating messages and to start
        // spectating.
        playersList = FindObjectOfType<PhotonListContainer>();
    }

    void Update()
    {

        // The flag is set only inside the master check, so until that check passes it is retried
        // every frame; a client that later becomes master also starts the coroutines from its own
        // player.
        if (GameConstants.weaponSpawned && !isObserverStarted)
        {

            // Only the master's own player starts them, so they run once however many players are
            // in the room.
            if(PhotonNetwork.isMasterClient && p_view.isMine)
            {
                isObserverStarted = true;
                MultiplayerUIController botMaster = FindObjectOfType<MultiplayerUIController>();
                // If no MultiplayerUIController exists, the flag is already set and the coroutines
                // are never started from this object.
                if(botMaster)
                {
                    StartCoroutine(botMaster.aliveCountObserver());
                    StartCoroutine(botMaster.botCon.masterChangeSpawnBots());
                }
            }

        }

    }

    void cacheWeaponSpawnPositions()
    {
        if (spawnList.Length > 0)
        {
            // Vector3 is a struct, so later movement of the spawn transforms does not change these
            // stored positions.
            weaponSpawningPos = new Vector3[spawnList.Length];

            for (int i = 0; i < spawnList.Length; i++)
                weaponSpawningPos[i] = spawnList[i].position;
        }
    }

    /// <summary>
    /// This sets information to local player and sets this info recieved on current player object
    /// </summary>
    #region PlayerInfo functions
    public void setPlayerData()
    {
        // Integer Random.Range excludes the upper bound, so the name is a number from 0 to 29, and
        // two players can get the same one.
        playerName = UnityEngine.Random.Range(0, 30).ToString();
        infoUI.text = playerName;

        playerData.playerName = playerName;
        playerData.x_position = gameObject.transform.position.x;
        playerData.y_position = gameObject.transform.position.y;
        playerData.z_position = gameObject.transform.position.z;
       
    }

    /// <summary>
    /// Only name, position, sandbox flag, texture and ability are copied; score, rank, photonID and
    /// both kill lists of the local playerData keep their values.
    /// </summary>
    public void SetPlayer(PlayerInfo plInfo)
    {
        playerData.playerName = plInfo.playerName;
        playerData.x_position = plInfo.x_position;
        playerData.y_position = plInfo.y_position;
        playerData.z_position = plInfo.z_position;

        playerData.isSandBoxPl = plInfo.isSandBoxPl;
        playerData.textureId = plInfo.textureId;
        playerData.SpecialAbility = plInfo.SpecialAbility;

        infoUI.text = playerData.playerName;
    }

    public void SetPlayerTexture()
    {
        // An out-of-range id leaves the current material; for example, textureId 3 with three
        // materials fails the check.
        if (p_materials != null && playerData.textureId >= 0 && playerData.textureId < p_materials.Length)
            mainMeshRederer.material = p_materials[playerData.textureId];
    }

    public void SetupAbility()
    {
        switch (playerData.SpecialAbility)
        {
            case CharacterInfo.SpecialAbility.NONE:
                break;

            case CharacterInfo.SpecialAbility.HEALTHBONUS:
                // Doubles whatever value is present at the moment of the call, e.g. health 100
                // becomes 200; the damage branch works the same way.
                int health = gameObject.GetComponent<MLSpace.Stats>().health;
                gameObject.GetComponent<MLSpace.Stats>().health = health + health;
                break;

            case CharacterInfo.SpecialAbility.DAMAGEBONUS:
                int damage = gameObject.GetComponent<MLSpace.Stats>().damage;
                gameObject.GetComponent<MLSpace.Stats>().damage = damage + damage;
                break;

            case CharacterInfo.SpecialAbility.FLASHPUNCH:
                // Only FLASHPUNCH touches PlayerControl; NONE and RAGE change nothing here.
                gameObject.GetComponent<MLSpace.PlayerControl>().enableJumpToTarget = true;
                break;

            case CharacterInfo.SpecialAbility.RAGE:

                break;

            default:
                break;
        }
    }
    #endregion

    public void PlayerDeath(GameObject attacker)
    {
        // Each lookup may return null, because the attacker can be a player, an NPC or another
        // object.
        PhotonView attackerView = attacker.GetComponent<PhotonView>();
        PlayerController pController = attacker.GetComponent<PlayerController>();
        string id = p_view.viewID.ToString();
        MLSpace.NPCScript npcAttacker = attacker.GetComponent<MLSpace.NPCScript>();

        if (attackerView != null)
        {
            // A kill by an enemy NPC gives a random killer name from 3 to 99, sends no score RPC
            // and ends the game after half a second.
            if (npcAttacker != null)
            {
                if(npcAttacker.isEnemy)
                {
                    killerName = UnityEngine.Random.Range(3, 100).ToString();
                    Invoke("GameEndCall", .5f);
                    return;
                }
            }

            // Every copy of the attacker receives this victim's view ID, but only the attacker's
            // owner counts it.
            attackerView.RPC("IncrementScore", PhotonTargets.All, id);
            
            // id is reused to carry this victim's own kill list as JSON, so the killer inherits it
            // and later tells those players to spectate it.
            id = JsonController.GetJSONFromObject(playerData.killPlayersIDs);
            attackerView.RPC("receiveKillsList", PhotonTargets.All, id);

        }
        

        // With no PlayerController on the attacker, killerName keeps whatever value it already
        // had.
        if(pController != null)
            killerName = pController.playerData.playerName;
        
        Invoke("GameEndCall", .5f);
    }

    public void PlayerDeathStormEye()
    {
        killerName = "Storm Eye";

        // A storm death waits two seconds before GameEndCall instead of half a second.
        Invoke("GameEndCall", 2f);
    }

    void GameEndCall()
    {
        miniMapItem.HideItem();
        miniMapItem.DestroyItem(true);
        // AllViaServer routes the call through the server, so the sender also runs GameEnd in the
        // same order as the other clients.
        p_view.RPC("GameEnd", PhotonTargets.AllViaServer, killerName);
    }

    void CallPhoton()
    {
        string playerValues = JsonController.GetJSONFromObject(playerData);
        // AllBuffered has the server keep this call, so clients that join later still receive this
        // player's data.
        p_view.RPC("setValues", PhotonTargets.AllBuffered, playerValues);
    }

    /// <summary>
    /// Runs on the killer's owner after it merges kill lists. Each listed ID is compared with every
    /// known view (kills times views checks), and each matching victim view is sent this player's
    /// view ID.
    /// </summary>
    void sendMessageAboutSpectating()
    {
        string killerViewId;

        for (int i = 0; i < playerData.killPlayersIDs.Count; i++)
        {

            for (int j = 0; j < playersList.p_views.Count; j++)
            {

                if (playerData.killPlayersIDs[i] == playersList.p_views[j].viewID.ToString())
                {
                    killerViewId = p_view.viewID.ToString();
                    playersList.p_views[j].RPC("iAmYouKiller", PhotonTargets.All, killerViewId);
                }

            }

        }
    }
        /// <summary>
        /// Check if this,[current player object] PhotonView component isMine, if isMine then change the infoUI with its name (self true condition)
        /// else if isMine == false the name will be changed when data recieved from network
        /// </summary>
        /// 
        /// <param name="data"></param>
        [PunRPC]
    void setValues(string data)
    {
        // SetPlayer must run first because the texture and ability steps both read the playerData
        // it fills.
        PlayerInfo plInfo = JsonController.GetValueFromJSON<PlayerInfo>(data);
        SetPlayer(plInfo);

        SetPlayerTexture();
        SetupAbility();
        
        if (pl_behav != null)
        {
            pl_behav.setDefaultBehavior();

            // Remote copies get NPC-style setup; only the owner's copy shows the crosshair.
            if (!p_view.isMine)
                pl_behav.setNPCInfo();
            else
                pl_behav.EnableCrossHair();
        }
    }


    [PunRPC]
    void IncrementScore(string data)
    {
        // Only the owner scores, and the Contains check counts each victim once: two
        // IncrementScore calls with "1001" raise pScore by 1.
        if (p_view.isMine == true && playerData.killPlayersIDs.Contains(data) == false)
        {
            playerData.pScore += 1;
            MenuManager.Instance.PlayKillAnimation();

            
            // The recorded ID is also what sendMessageAboutSpectating later matches against view
            // IDs.
            playerData.killPlayersIDs.Add(data);

            MainMenuManger mainMenu = FindObjectOfType<MainMenuManger>();

            if (mainMenu != null)
            {
                mainMenu.killCount.text = playerData.pScore.ToString();
            }
        }
    }

    [PunRPC]
    void DecreaseHealthDueToStorm(string data)
    {
    }

    [PunRPC]
    void IncrementScoreBot(string data)
    {
        // Bot kills go into a separate list, so they add score but play no kill animation and
        // never drive spectating.
        if (p_view.isMine == true && playerData.killPlayersIDsZombies.Contains(data) == false)
        {
            playerData.pScore += 1;
            playerData.killPlayersIDsZombies.Add(data);

            MainMenuManger mainMenu = FindObjectOfType<MainMenuManger>();

            if (mainMenu != null)
            {
                mainMenu.killCount.text = playerData.pScore.ToString();
            }
        }
    }

    [PunRPC]
    void receiveKillsList(string data)
    {
        if (p_view.isMine == true)
        {
            
            // Merges without duplicates: own list [a] plus incoming [a, b] gives [a, b].
            List<string> killsList = JsonController.GetValueFromJSON<List<string>>(data);

            for (int i = 0; i < killsList.Count; i++)
            {

                if (!playerData.killPlayersIDs.Contains(killsList[i]))
                    playerData.killPlayersIDs.Add(killsList[i]);

            }

            // The whole merged list is processed again, so earlier victims are also sent this
            // killer's ID.
            sendMessageAboutSpectating();
        }
    }

    public IEnumerator NoPlayerLeft()
    {
        yield return new WaitForSeconds(2);

        // Rank is whatever aliveCount holds two seconds after the call starts.
        playerData.pRank = GameConstants.aliveCount;

        this.thisWasLastOpponent = false;
    }

    [PunRPC]
    void iAmYouKiller(string data)
    {
        if(p_view.isMine)
        {
            // Each message replaces the target and restarts the five-second timer, so only the
            // last message received in that window is used.
            specData = data;
            CancelInvoke("spectating");
            Invoke("spectating", 5);
            
        }
    }

    string specData = string.Empty;

    void spectating()
    {
        // Clearing specData after use means a leftover Invoke without a new message does nothing.
        if(specData != string.Empty)
        {
            string PlName = playersList.startSpectating(specData);

            MainMenuManger spectatingMsg_UI = FindObjectOfType<MainMenuManger>();
            if (spectatingMsg_UI != null)
            {
                spectatingMsg_UI.spectatingMsgFn(PlName);
            }
        }
        specData = string.Empty;
    }

    string killerName = string.Empty;

    [PunRPC]
    void GameEnd(string data)
    {
        if (p_view.isMine == true && !isDead)
        {
            isDead = true;
            // Rank is taken before confirmDeath lowers aliveCount; dying with 5 alive gives rank
            // 5.
            playerData.pRank = GameConstants.aliveCount;

            MultiplayerUIController multiplayerUI = FindObjectOfType<MultiplayerUIController>();

            if (multiplayerUI && weaponSpawningPos != null && weaponSpawningPos.Length >= 0)
                multiplayerUI.spawnAllWeapons(weaponSpawningPos);
            

            MainMenuManger mainMenu = FindObjectOfType<MainMenuManger>();
            
            
            // The payload becomes a two-item list [killer name, victim name], which confirmDeath
            // reads by index.
            data = JsonController.GetJSONFromObject(new List<string>() { data, playerData.playerName });
            // Others receive it through the RPC and the owner calls it directly after hiding its
            // UI, so every copy runs confirmDeath.
            p_view.RPC("confirmDeath", PhotonTargets.Others, data);

            if (mainMenu != null)
            {
                mainMenu.hideComponentsForSpectatingMode();
            }
            confirmDeath(data);
        }
    }

    [PunRPC]
    void confirmDeath(string data)
    {
        List<string> killerAndPlName = JsonController.GetValueFromJSON<List<string>>(data);

        GetComponent<MLSpace.PlayerControl>().confirmDeath();

        MainMenuManger killMessage_UI = FindObjectOfType<MainMenuManger>();
        if (killMessage_UI != null && killerAndPlName != null && killerAndPlName.Count >= 2)
        {
            killMessage_UI.killMessageFn(killerAndPlName[0], killerAndPlName[1]);
        }

        // Only the master keeps aliveCount; other clients get it through PlayerNetworkController's
        // stream.
        if(PhotonNetwork.isMasterClient && !receiveDeathRPC)
        {
            receiveDeathRPC = true;
            GameConstants.aliveCount--;
        }
        
        infoUI.text = " ";

        AmIDead = true;
        death.Play();
        resetInputs();
        // The second reset two seconds later clears any input written in between, such as values
        // from later network updates.
        Invoke("resetInputs", 2);
    }

    void resetInputs()
    {
        // The owner clears the global InputManager; remote copies clear their
        // PlayerInputController (punch, block, jump and axes), which the network stream fills.
        if(p_view.isMine)
        {
            InputManager.IsDive = false;
            InputManager.IsPunch = false;
            InputManager.IsBlock = false;
            InputManager.IsJump = false;
            InputManager.IsFiring = false;

            InputManager.SetAxis("Horizontal", 0);
            InputManager.SetAxis("Vertical", 0);
            InputManager.SetAxis("FiringX", 0);
            InputManager.SetAxis("FiringY", 0);
        }
        else
        {
            PlayerInputController plInputCon = GetComponent<PlayerInputController>();
            plInputCon.IsPunch = false;
            plInputCon.IsBlock = false;
            plInputCon.IsJump = false;
            plInputCon.SetAxis("Horizontal", 0);
            plInputCon.SetAxis("Vertical", 0);
            plInputCon.SetAxis("FiringX", 0);
            plInputCon.SetAxis("FiringY", 0);
        }
    }
    #region spawnWeaponsRPC
    [PunRPC]
    void spawnWeapons(string data)
    {
        // The list of weapons and places is applied and spawned; eight seconds later weaponSpawned
        // is set, which lets the master's player start the observers in Update.
        List<WeaponAndPlacePair> weaponRespawnPair = JsonController.GetValueFromJSON<List<WeaponAndPlacePair>>(data);

        WeaponSpawnController weaponController = FindObjectOfType<WeaponSpawnController>();

        if (weaponController != null)
        {
            weaponController.setWeaponPairs(weaponRespawnPair);
            weaponController.spawnWeapons();
        }

        Invoke("setWeaponSpawned", 8);
        
    }

    void setWeaponSpawned()
    {
        GameConstants.weaponSpawned = true;
    }
    
    [PunRPC]
    void allSetStartGame(string data)
    {
        // The data argument is not read.
        MultiplayerUIController mulUI_instance = FindObjectOfType<MultiplayerUIController>();
        if (mulUI_instance != null)
        {
            mulUI_instance.roomJoinedSpawnPlayerInGame();
        }
            
    }

    

    #endregion



    void OnDestroy()
    {
        miniMapItem.HideItem();

        MLSpace.HealthUI healthUI = GetComponent<MLSpace.HealthUI>();

        if(healthUI)
        {
            if(healthUI.m_Image != null)
            {
                healthUI.m_Image.gameObject.SetActive(false);
            }
            
        }

        // A player removed before confirmDeath still lowers the master's alive count; AmIDead
        // stops a second decrement after confirmDeath.
        if (AmIDead == false)
        {
            if(PhotonNetwork.isMasterClient)
                GameConstants.aliveCount--;
        }

    }

    #region ExternalSoundBecauseOf4KB
    /// <summary>
    /// These helpers only play the firing AudioSource of the matching FireController.
    /// </summary>
    public void GernadeSound()
    {
        GernadeFireController.firingSound.Play();
     }

    public void CrossBowSound()
    {
        CrossBowFireController.firingSound.Play();
    }

    public void RocketLauncherSound()
    {
        RocketFireController.firingSound.Play();
    }
    #endregion

    #endregion
}
