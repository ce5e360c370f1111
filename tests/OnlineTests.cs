/*
 * Builds a small online match scene in code and drives it through a simulated Photon host. The
 * tests cover connecting, joining, the lobby countdown, spawning of players, bots and weapons,
 * remote players, disconnects, the storm and the spectator list. Photon assembles the multiplayer
 * UI controller with its player prefab, camera, connection manager, match screen, NPC manager,
 * weapon spawner and bots. It also subscribes states to the connection callback so the order of
 * states can be asserted. Prefab registers objects as named resources that
 * PhotonNetwork.Instantiate and the spawners copy. The room is joined between 1.9 and 2.2 seconds,
 * which is why Joined runs 2.2 seconds.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MLSpace;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class OnlineTests : GameTest
{
	/// <summary>
	/// The controller built by the latest Photon call, kept so tests can reach its texts and
	/// handlers.
	/// </summary>
	MultiplayerUIController mul;
	/// <summary>
	/// State names in the order they were reported, for a normal join Connecting, WaitingForRoom,
	/// RoomJoined.
	/// </summary>
	List<string> states = new List<string>();

	// The online "Photon" scene: the online flow with its connection, match screen, bots, weapons and spectator list.
	MultiplayerUIController Photon()
	{
		mul = Obj("MulUI").AddComponent<MultiplayerUIController>();
		mul.gameObject.AddComponent<PhotonView>();
		mul.connectionStatus = Obj("Status", Obj("Panel")).AddComponent<Text>();
		mul.p_points = Points();
		mul.p_pointsGamePlay = Points();
		mul.weapons = new WeaponInfo[0];
		PlayerController player = Player();
		// The player gets a behaviour controller using its own TriggerManagement and an NPCScript
		// that starts disabled.
		PlayerBehaviorController behavior = Fill(player.gameObject.AddComponent<PlayerBehaviorController>());
		behavior.triggerMng = player.GetComponent<TriggerManagement>();
		behavior.npc = player.gameObject.AddComponent<NPCScript>();
		behavior.npc.enabled = false;
		player.pl_behav = behavior;
		// a first gun of the Gun kind is selected before InventoryGunController.Start and throws
		player.GetComponent<InventoryGunController>().guns[0].category = WeaponInfo.weaponCategory.Knife;
		// Registering the player as a prefab lets the room spawn copies of it from resources;
		// Rival relies on this too.
		mul.player = Prefab(player.gameObject);
		mul.PlayerWithCamGO = Obj("PlayerWithCam");
		PhotonListContainer list = Make<PhotonListContainer>("List");
		list.smoothFol = Make<SmoothFollow2>("Camera", mul.PlayerWithCamGO);
		Obj("Connection").AddComponent<PhotonConnectionManager>();
		MatchScreen().mulUI = mul;
		Make<TouchController>("Touch");
		Obj("Spawner", null, "GameController").AddComponent<NPCManager>();
		// One weapon prefab tagged Weapon is registered; after the match starts, six copies of it
		// are counted.
		Make<WeaponSpawnController>("Weapons").weapons = new[] { Prefab(Obj("Gun", null, "Weapon")) };
		mul.botCon = Bots(list);
		// The callback is reached through the type, so each Photon call adds one more subscription
		// feeding states.
		PhotonEventHandler.myCallback += states.Add;
		return Fill(mul);
	}

	/// <summary>
	/// Two spawn points, with B moved to x 5; the joined player is found at x 5, the last point.
	/// </summary>
	static PlanPoints Points()
	{
		PlanPoints p = Obj("Points").AddComponent<PlanPoints>();
		p.points = new[] { Obj("A").transform, Obj("B").transform };
		p.points[1].position = new Vector3(5, 0, 0);
		return p;
	}

	/// <summary>
	/// A bot prefab tagged NPC, with its own view, behaviour and mini map item, registered so
	/// spawnBots can copy it. The bots choose targets from the views held in realPlayers.
	/// </summary>
	static BotController Bots(PhotonListContainer list)
	{
		BotController bots = Make<BotController>("Bots");
		bots.realPlayers = list;
		GameObject bot = Obj("Bot", null, "NPC");
		bot.AddComponent<PhotonView>();
		bot.AddComponent<BotBehaviorController>();
		bot.AddComponent<bl_MiniMapItem>();
		bots.botPrefab = Prefab(bot);
		return bots;
	}

	/// <summary>
	/// Stores a prefab made from go under go's name and returns go itself, so callers keep
	/// configuring the scene object.
	/// </summary>
	static GameObject Prefab(GameObject go)
	{
		EngineHost.RegisterResource(go.name, EngineHost.MakePrefab(go));
		return go;
	}

	/// <summary>
	/// The local player is the one tagged Player; a remote player's copy is tagged NPC, as the
	/// rival test asserts.
	/// </summary>
	static PlayerController Local()
	{
		return GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
	}

	void Joined()
	{
		Photon();
		EngineHost.Run(2.2f);
	}

	/// <summary>
	/// At 1.9 seconds no player exists yet. By 2.2 seconds the three states are reported and the
	/// sandbox player stands at x 5 with a 59 second countdown, which reads 58 a second later.
	/// </summary>
	[Fact]
	public void ConnectJoinsARoomSpawnsTheLobbyPlayerAndCountsDown()
	{
		Photon();
		EngineHost.Run(1.9f);
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));
		EngineHost.Run(0.3f);
		Assert.Equal(new[] { "Connecting", "WaitingForRoom", "RoomJoined" }, states);
		Assert.Equal("Joined", mul.connectionStatus.text);
		Assert.True(Local().playerData.isSandBoxPl);
		Assert.Equal(5, Local().transform.position.x); // the last of two spawn points
		Assert.Equal("Game Starts in: 59 seconds", mul.timeUpdater.text);
		EngineHost.Run(1f);
		Assert.Equal("Game Starts in: 58 seconds", mul.timeUpdater.text);
		Assert.Equal(1, GameConstants.aliveCount);
	}

	[Fact]
	public void AReconnectKeepsOneLobbyCountdown()
	{
		Photon();
		// Disconnecting and reconnecting after 2.05 seconds rejoins. Over the next 3 seconds
		// gameStartTime drops by exactly 3, one step per second, so only one countdown runs.
		EngineHost.Run(2.05f);
		mul.onDisconnect();
		mul.onConnect();
		EngineHost.Run(2.2f);
		int start = GameConstants.gameStartTime;
		EngineHost.Run(3f);
		Assert.Equal(start - 3, GameConstants.gameStartTime);
	}

	[Fact]
	public void AtZeroTheRoomClosesThenThePlayerSpawnsAtTwoSecondsAndBotsAndWeaponsAtFive()
	{
		Joined();
		// Setting the countdown to 1 makes the next second reach zero, which closes the room and
		// ends sandbox mode. About two seconds later the player respawns outside sandbox at x 5
		// and the storm eye is flagged. Three seconds after that, nine bots and the player make
		// ten alive, with six weapons placed.
		GameConstants.gameStartTime = 1;
		EngineHost.Run(1f);
		Assert.False(PhotonNetwork.room.IsOpen);
		Assert.False(GameConstants.sandBoxMode);
		Assert.Equal("", mul.timeUpdater.text);
		EngineHost.Run(2.1f);
		Assert.False(Local().playerData.isSandBoxPl);
		Assert.Equal(5, Local().transform.position.x);
		Assert.True(GameConstants.shouldStartStormEye);
		EngineHost.Run(3f);
		Assert.Equal(9, GameObject.FindGameObjectsWithTag("NPC").Length);
		Assert.Equal(10, GameConstants.aliveCount);
		Assert.Equal(6, GameObject.FindGameObjectsWithTag("Weapon").Length);
	}

	[Fact]
	public void AFullRoomStartsTheMatchAtOnce()
	{
		Joined();
		// With a room size of two, the added player fills it: the count reads 2 and the room
		// closes within one second, without waiting out the countdown.
		GameConstants.maxPlayersInRoom = 2;
		PhotonHost.AddPlayer();
		Frames();
		Assert.Equal("2", mul.connectedCount.text);
		EngineHost.Run(1f);
		Assert.False(PhotonNetwork.room.IsOpen);
		Assert.False(GameConstants.sandBoxMode);
	}

	[Fact]
	public void TheLastAliveIsRankedFirstAndWins()
	{
		Joined();
		PlayerController me = Local();
		Rival();
		// With weapons marked as spawned and two alive, the count shows 2. Dropping to one alive
		// gives the local player rank 1 and victory within a second.
		GameConstants.weaponSpawned = true;
		GameConstants.aliveCount = 2;
		Frames(2);
		Assert.Equal("2", mul.connectedCount.text);
		GameConstants.aliveCount = 1;
		EngineHost.Run(1f);
		Assert.Equal(1, me.playerData.pRank);
		Assert.Equal(MenuManager.MenuStates.VICTORY, Shown());
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement_ONLINEBATTLEWON"));
	}

	[Fact]
	public void ANetworkIssueBeforeJoiningOpensOfflineModeAfterFourSeconds()
	{
		// With connecting set to fail, NetworkIssue is the last state after 2.1 seconds. At 5.9
		// seconds the empty scene is still active, and by 6.2 the OffLineMode scene is loaded with
		// offline mode on.
		PhotonHost.connectFails = true;
		Photon();
		EngineHost.Run(2.1f);
		Assert.Equal("NetworkIssue", states.Last());
		EngineHost.Run(3.8f);
		Assert.Equal("", SceneManager.GetActiveScene().name);
		EngineHost.Run(0.3f);
		Assert.Equal("OffLineMode", SceneManager.GetActiveScene().name);
		Assert.True(GameConstants.isOffLineMode);
	}

	[Fact]
	public void ANetworkIssueInARoomEndsTheMatchAfterTwoSeconds()
	{
		Joined();
		// A failed connection while in the room shows no menu at 1.9 seconds and the FAIL menu by
		// 2.1 seconds.
		PhotonConnectionManager.instance.OnFailedToConnectToPhoton(DisconnectCause.ExceptionOnConnect);
		EngineHost.Run(1.9f);
		Assert.Null(Shown());
		EngineHost.Run(0.2f);
		Assert.Equal(MenuManager.MenuStates.FAIL, Shown());
		Assert.Equal("", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void DisconnectRemovesThePlayer()
	{
		Joined();
		// After the disconnect the player is gone, Disconnected is the last state, the disconnect
		// button is hidden and the mini map targets defaultPlayer.
		mul.onDisconnect();
		Frames();
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));
		Assert.Equal("Disconnected", states.Last());
		Assert.False(PhotonNetwork.connected);
		Assert.False(mul.DisconnectButton.activeSelf);
		Assert.Same(mul.defaultPlayer, mul.miniMap.m_Target);
	}

	/// <summary>
	/// Spawns a copy of the player prefab and gives its view to a newly added remote player. A
	/// buffered RPC then sends its info, so the copy acts as another player with this name and the
	/// HEALTHBONUS ability, still marked as sandbox.
	/// </summary>
	PlayerController Rival(string name = "Rival")
	{
		PlayerController rival = PhotonNetwork.Instantiate("Player", Vector3.zero, Quaternion.identity, 0).GetComponent<PlayerController>();
		PhotonHost.SetOwner(rival.p_view, PhotonHost.AddPlayer());
		PlayerInfo info = new PlayerInfo(name, 0, 0, 0, 0, 0, CharacterInfo.SpecialAbility.HEALTHBONUS) { isSandBoxPl = true };
		rival.p_view.RPC("setValues", PhotonTargets.AllBuffered, JsonController.GetJSONFromObject(info));
		return rival;
	}

	[Fact]
	public void ARemotePlayerBecomesAnNpcScoresCountAndADeathIsReported()
	{
		Joined();
		PlayerController me = Local();
		PlayerController rival = Rival();
		// From this client the rival is tagged NPC, has 200 health with its HEALTHBONUS ability
		// and raises the alive count to 2.
		Assert.Equal("NPC", rival.tag);
		Assert.Equal(200, rival.GetComponent<Stats>().health);
		Assert.Equal(2, GameConstants.aliveCount);
		// Killing the rival and sending IncrementScore with its view id raises score and kill
		// label to 1. The local player's death then names the rival as killer after 0.6 seconds
		// and leaves one alive.
		rival.PlayerDeath(me.gameObject);
		me.p_view.RPC("IncrementScore", PhotonTargets.All, rival.p_view.viewID.ToString());
		Assert.Equal(1, me.playerData.pScore);
		MainMenuManger main = Find<MainMenuManger>();
		Assert.Equal("1", main.killCount.text);
		me.PlayerDeath(rival.gameObject);
		EngineHost.Run(0.6f);
		Assert.Equal("Rival eliminated " + me.playerData.playerName, main.killMessage.text);
		Assert.True(me.AmIDead);
		Assert.Equal(1, GameConstants.aliveCount);
	}

	/// <summary>
	/// Connects and creates an unnamed room on the simulated host, enough for views and RPCs
	/// without building the full online scene.
	/// </summary>
	static void Room()
	{
		PhotonNetwork.ConnectUsingSettings("1");
		PhotonNetwork.CreateRoom(null, null, null);
	}

	/// <summary>
	/// A player with a network controller wired to its stats, input, guns and an NPCScript. The gun
	/// list holds the same gun twice, so index 1 is valid.
	/// </summary>
	static PlayerNetworkController Net(string name)
	{
		PlayerController p = Player(name);
		PlayerNetworkController n = p.gameObject.AddComponent<PlayerNetworkController>();
		n.stat = p.GetComponent<Stats>();
		n.inputController = p.GetComponent<PlayerInputController>();
		n.gunController = p.GetComponent<InventoryGunController>();
		n.gunController.guns = new[] { n.gunController.guns[0], n.gunController.guns[0] };
		n.npc = p.gameObject.AddComponent<NPCScript>();
		return n;
	}

	[Fact]
	public void AViewReadsTheInputsWeaponStormAndAliveCountAnotherWrote()
	{
		Room();
		AreaChange area = Make<AreaChange>("Storm");
		PlayerNetworkController a = Net("A"), b = Net("B");
		Frames();
		a.inputController.SetAxis("Vertical", 1);
		a.inputController.IsBlock = true;
		a.gunController.currentIndex = 1;
		GameConstants.aliveCount = 7;
		// A writes its state into a writing stream, and the local values are then changed. B reads
		// a stream built from A's bytes, so each assert shows a value that came across: axis 1,
		// block (also on B's npc), gun index 1, alive count 7, and the storm start radius that A
		// wrote, 160.
		PhotonStream stream = new PhotonStream(true, null);
		a.OnPhotonSerializeView(stream, new PhotonMessageInfo());
		area.startRadius = 0;
		GameConstants.aliveCount = 0;
		b.OnPhotonSerializeView(new PhotonStream(false, stream.ToArray()), new PhotonMessageInfo());
		Assert.Equal(1, b.inputController.GetAxis("Vertical"));
		Assert.True(b.inputController.IsBlock);
		Assert.True(b.npc.blockState);
		Assert.Equal(1, b.gunController.currentIndex);
		Assert.Equal(160, area.startRadius);
		Assert.Equal(7, GameConstants.aliveCount);
	}

	[Fact]
	public void BotsTargetPlayersRetargetWhenOneIsGoneAndRebuild()
	{
		Room();
		PhotonListContainer list = Make<PhotonListContainer>("List");
		BotController bots = Bots(list);
		PlayerController a = Player("A"), b = Player("B");
		Frames();
		b.p_view.viewID = 2;
		list.p_views.AddRange(new[] { a.p_view, b.p_view });
		// Four bots give four NPCs and an alive count of 4, with A among their targets. After A is
		// destroyed, within 1.1 seconds every bot targets B.
		bots.spawnBots(4);
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("NPC").Length);
		Assert.Equal(4, GameConstants.aliveCount);
		Assert.Contains(a.gameObject, bots.bots.Select(x => x.getTarget()));
		Object.Destroy(a.gameObject);
		EngineHost.Run(1.1f);
		Assert.All(bots.bots, x => Assert.Same(b.gameObject, x.getTarget()));
		// addBotInfo records a bot for B at (3, 0, 7). After the master-change respawn only that
		// bot exists, at that position and with that target.
		bots.addBotInfo(b.p_view.viewID, new Vector3(3, 0, 7));
		bots.StartCoroutine(bots.masterChangeSpawnBots());
		EngineHost.Run(2.1f);
		Assert.Same(b.gameObject, Assert.Single(bots.bots).getTarget());
		Assert.Equal(new Vector3(3, 0, 7), bots.bots[0].transform.position);
		// a lone bot retargeting among bots and players does not pick itself forever
		bots.targetIsBothBotAndRealPlayers = true;
		Object.Destroy(b.gameObject);
		// The run goes on a task with a five second wait, so endless retargeting fails the assert
		// instead of stopping the test run.
		Assert.True(Task.Run(() => EngineHost.Run(1.1f)).Wait(5000));
	}

	[Fact]
	public void TheListHoldsEveryPlayerAndNpcDeadOrAliveAndTheVictimSpectatesItsKiller()
	{
		Joined();
		PlayerController me = Local();
		string name = me.playerData.playerName;
		PlayerController rival = Rival();
		// An extra object tagged Player without a PlayerController is added; the list still holds
		// only the two players' views.
		Obj("Prop", null, "Player");
		EngineHost.Run(2.1f);
		PhotonListContainer list = Find<PhotonListContainer>();
		Assert.Equal(new[] { me.p_view, rival.p_view }, list.p_views);
		Assert.Same(list.marker, rival.GetComponent<bl_MiniMapItem>().Icon);
		// A view id that matches nothing returns the text Null.
		Assert.Equal("Null", list.startSpectating("1"));
		// Once the local player learns the rival killed it, 5.1 seconds later the screen spectates
		// the rival and the camera follows it.
		me.p_view.RPC("iAmYouKiller", PhotonTargets.All, rival.p_view.viewID.ToString());
		EngineHost.Run(5.1f);
		Assert.Equal("Spectating: Rival", Find<MainMenuManger>().spectatingMsg.text);
		Assert.Same(rival.transform, list.smoothFol.target);
		// The dead rival stays in the list and a later player is appended after it, each keeping
		// its own name.
		rival.PlayerDeath(me.gameObject);
		EngineHost.Run(0.6f);
		PlayerController second = Rival("Second");
		EngineHost.Run(2.1f);
		Assert.Equal(new[] { me.p_view, rival.p_view, second.p_view }, list.p_views);
		Assert.Equal(new[] { name, "Rival", "Second" }, new[] { me, rival, second }.Select(p => p.playerData.playerName));
	}

	[Fact]
	public void TheStormEyeShowsItsTextAndShrinksTheShieldOnceStarted()
	{
		Room();
		StormEyeController storm = Make<StormEyeController>("Storm");
		AreaChange area = storm.changeArea = Make<AreaChange>("Area");
		// With sandbox off, the storm text shows at 0.5 seconds and is gone by 1.1 seconds, with
		// no shield. Once the storm eye is flagged, five seconds at decrease speed 5 leave the
		// shield shown at scale 140.
		storm.decreaseSpeed = 5;
		Frames();
		GameConstants.sandBoxMode = false;
		EngineHost.Run(0.5f);
		Assert.True(area.stormText.activeSelf);
		EngineHost.Run(0.6f);
		Assert.False(area.stormText.activeSelf);
		Assert.False(area.stormShield.activeSelf);
		GameConstants.shouldStartStormEye = true;
		EngineHost.Run(5f);
		Assert.True(storm.startedWorking);
		Assert.True(area.stormShield.activeSelf);
		Assert.Equal(140, area.stormShield.transform.localScale.x);
	}

	[Fact]
	public void OutsideTheStormEyeThePlayerLosesHealthAndDies()
	{
		PlayerController p = Player();
		MainMenuManger main = MatchScreen();
		HealthDecremental storm = Make<HealthDecremental>("Storm");
		storm.npcMngr = Obj("Spawner").AddComponent<NPCManager>();
		storm.npcMngr.m_Player = p.GetComponent<MLSpace.Player>();
		// Player and bot both start inside the eye box and report so after three frames. Moving
		// both to x 9 takes them outside once the storm eye starts. At 60 health damage the player
		// dies within 4.5 seconds, and the kill message names the storm eye.
		storm.healthDamage = 60;
		storm.isInRadius = false;
		Box(Obj("Eye"), true).AddComponent<CollisionObserver>().healthDec = storm;
		NPCScript bot = Enemy();
		Frames(3);
		Assert.True(storm.isInRadius);
		Assert.True(bot.isBotInRadius);
		p.transform.position = bot.transform.position = new Vector3(9, 0, 0);
		GameConstants.shouldStartStormEye = true;
		Frames(3);
		Assert.False(storm.isInRadius);
		Assert.False(bot.isBotInRadius);
		EngineHost.Run(4.5f);
		Assert.True(p.AmIDead);
		Assert.Equal("Storm Eye eliminated P1", main.killMessage.text);
	}

	[Fact]
	public void TheMasterSpreadsWeaponsOverHalfThePoints()
	{
		Joined();
		WeaponSpawnController weapons = Find<WeaponSpawnController>();
		// Points 0 to 12 are placed at an x equal to their index, so a weapon's x shows which
		// point it used. Six distinct points of thirteen are used, and each weapon stands at its
		// pair's point. weaponSpawned is set within eight seconds.
		for (int i = 0; i < 13; i++)
		{
			weapons.points[i].transform.position = new Vector3(i, 0, 0);
		}
		mul.startWeaponSpawning();
		Frames();
		List<WeaponAndPlacePair> pairs = weapons.getWeaponPairs();
		Assert.Equal(6, pairs.Select(x => x.positionNumber).Distinct().Count());
		Assert.Equal(pairs.Select(x => (float)x.positionNumber).OrderBy(x => x), GameObject.FindGameObjectsWithTag("Weapon").Select(g => g.transform.position.x).OrderBy(x => x));
		EngineHost.Run(8f);
		Assert.True(GameConstants.weaponSpawned);
	}
}
