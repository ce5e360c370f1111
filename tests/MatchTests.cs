/*
 * Drives the in-match screens through the shared GameTest scaffolding. Each test builds the menus,
 * the match screen and a player with Match, then calls HUD, inventory, offline and end-of-match
 * handlers directly. It advances the engine with Frames or EngineHost.Run before asserting. Many
 * handlers act through timed steps, so an assert placed before a Run checks the state before a
 * delay and one placed after checks the state after it. GameConstants and PlayerPrefs are written
 * directly to choose branches such as offline or tutorial mode, and read back as results.
 */
using MLSpace;
using UnityEngine;
using Xunit;

public class MatchTests : GameTest
{
	// The menus, the match screen with its HUD shown, and a player holding an AK47.
	static MainMenuManger Match(out PlayerController player)
	{
		MainMenuManger main = Scenes.MatchScreen();
		main.hud.SetActive(true);
		player = Scenes.Player();
		// The match screen's gunController is pointed at the player's own InventoryGunController
		// so tests can read gun state through main.gunController. Frames then lets the new objects
		// run before any test acts.
		main.gunController = player.GetComponent<InventoryGunController>();
		Frames();
		return main;
	}

	/// <summary>
	/// Lands ten bullet hits from the player on one enemy, the amount the offline test uses to
	/// bring about its death handling: hidden map marker, death sound and kill count.
	/// </summary>
	static void Kill(NPCScript enemy, PlayerController player)
	{
		for (int i = 0; i < 10; i++)
		{
			enemy.EnemyHitWithBullet(player.gameObject);
		}
	}

	/// <summary>
	/// A single frame after the punch button is not enough for IsPunch. After one second of engine
	/// time it is set, the Punch trigger has fired, and the enemy 1.5 units ahead drops to 90
	/// health. The following shot takes it to 80.
	/// </summary>
	[Fact]
	public void HudButtonsPunchAndFireOnceThePlayerIsLocalAndTheStickMovesIt()
	{
		MainMenuManger main = Match(out PlayerController player);
		HudContol hud = Scenes.Obj("Hud").AddComponent<HudContol>();
		NPCScript enemy = Scenes.Enemy();
		enemy.transform.position = new Vector3(0, 0, 1.5f);
		PlayerInputController input = player.GetComponent<PlayerInputController>();
		hud.OnPunchDown();
		Frames();
		Assert.False(input.IsPunch);
		EngineHost.Run(1f);
		Assert.True(input.IsPunch);
		Assert.Contains("Punch", player.GetComponent<Animator>().triggers);
		Assert.Equal(90, enemy.GetComponent<Stats>().health);
		hud.OnPunchUp();
		hud.OnFiringButtonDown();
		Frames();
		Assert.True(main.gunController.gun.activeSelf);
		Assert.Equal(80, enemy.GetComponent<Stats>().health);
		hud.OnFiringButtonUp();
		CnControls.SimpleJoystick stick = Scenes.Obj("Stick").AddComponent<CnControls.SimpleJoystick>();
		// Dragging the stick a full MovementRange upward moves the player forward. After half a
		// second z is near 2 (checked to one decimal), and the gun shown while firing has been put
		// away again.
		stick.OnDrag(new UnityEngine.EventSystems.PointerEventData { position = new Vector2(0, stick.MovementRange) });
		EngineHost.Run(0.5f);
		Assert.False(main.gunController.gun.activeSelf);
		Assert.Equal(2f, player.transform.position.z, 1);
	}

	/// <summary>
	/// After 2.1 seconds the offline controller shows a starting alive count of 10. The count is
	/// then forced to 2 so that killing both spawned enemies leaves none.
	/// </summary>
	[Fact]
	public void OfflineModeCountsKillsAndEndsTheMatchWhenNoneIsLeft()
	{
		MainMenuManger main = Match(out PlayerController player);
		OffLineModeController offline = Scenes.Make<OffLineModeController>("OffLine");
		offline.playerController = player;
		offline.playerInputController = player.GetComponent<PlayerInputController>();
		NPCScript[] enemies = { Scenes.Enemy("E1"), Scenes.Enemy("E2") };
		EngineHost.Run(2.1f);
		Assert.Equal(10, GameConstants.aliveCount);
		Assert.Equal("10", offline.enemyCount.text);
		GameConstants.aliveCount = 2;
		Kill(enemies[0], player);
		OffLineBotController bot = enemies[0].GetComponent<OffLineBotController>();
		// The first kill hides the bot's map marker and plays its death sound once, yet leaves the
		// offline kills achievement at 0. With tutorial mode set before the second kill, the
		// achievement becomes 1.
		Assert.True(bot.mapItem.IsHidden);
		Assert.Single(bot.deathSound.played);
		Assert.Equal(0, PlayerPrefs.GetInt("Achievement_OFFLINEKILLS"));
		GameConstants.isTutorialMode = true;
		Kill(enemies[1], player);
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement_OFFLINEKILLS"));
		Assert.Equal(2, GameConstants.playerKillCount);
		// One more second refreshes the kill label to 2 and opens the victory screen with the HUD
		// hidden. The win screen shows rank 1 and the two kills as score.
		EngineHost.Run(1f);
		Assert.Equal("2", offline.killCount.text);
		Assert.Equal(MenuManager.MenuStates.VICTORY, Shown());
		Assert.False(main.hud.activeSelf);
		LevelWinScreen win = Find<MenuManager>().screens[(int)MenuManager.MenuStates.VICTORY].GetComponent<LevelWinScreen>();
		Assert.Equal("1", win.rank.text);
		Assert.Equal("2", win.score.text);
	}

	/// <summary>
	/// Without a parent the weapon stays active as a loose pickup; with a parent such as the player
	/// it starts inactive, as an inventory gun does.
	/// </summary>
	static WeaponInfo Weapon(WeaponInfo.weaponName name, WeaponInfo.weaponCategory category, GameObject parent = null)
	{
		WeaponInfo weapon = Scenes.Weapon(name, parent);
		weapon.category = category;
		weapon.gameObject.SetActive(parent == null);
		return weapon;
	}

	[Fact]
	public void PickingUpAGunFillsASlotCountsAmmoAndTheGunsSwitchAndFire()
	{
		MainMenuManger main = Match(out PlayerController player);
		// Within two frames the player has collected the boxed AK47. Slot 0 holds it highlighted
		// with 30 rounds, the pickup sound plays once, and the tutorial step, pickup achievement
		// and pickup effect are each recorded.
		Scenes.Box(Weapon(WeaponInfo.weaponName.AK47, WeaponInfo.weaponCategory.Gun).gameObject, true);
		Frames(2);
		InventoryButtonData slot = main.inventoryController.inventoryButtons[0];
		Assert.Equal(WeaponInfo.weaponName.AK47, slot.getName());
		Assert.True(slot.highlightSprite.activeSelf);
		Assert.Equal("30", slot.ammoText.text);
		Assert.Single(player.gunPickUp.played);
		Assert.Equal(1, GameConstants.tutorialIncremental);
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement_PICKUPS"));
		Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "PickUpEffect(Clone)");
		InventoryGunController guns = main.gunController;
		WeaponInfo pistol = Weapon(WeaponInfo.weaponName.Pistol, WeaponInfo.weaponCategory.Gun, player.gameObject);
		// The gun list becomes the existing first gun plus a pistol on the player, and index 1
		// selects the pistol. One shot at the enemy 3 units ahead then costs it 10 health.
		guns.guns = new[] { guns.guns[0], pistol };
		guns.SetWeaponBasedOnIndex(1);
		NPCScript enemy = Scenes.Enemy();
		enemy.transform.position = new Vector3(0, 0, 3);
		Frames();
		guns.firingStatus(true);
		Assert.True(pistol.gameObject.activeSelf);
		Assert.Single(pistol.fireController.firingSound.played);
		Assert.Equal(90, enemy.GetComponent<Stats>().health);
		// Asking for the AK47 category moves currentIndex back to 0 and makes guns[0] the current
		// gun object.
		guns.weaponCategoryChanged(WeaponInfo.weaponName.AK47);
		Assert.Equal(0, guns.currentIndex);
		Assert.Equal(guns.guns[0].gameObject, guns.gun);
	}

	/// <summary>
	/// At full health, selecting the kit only shows a message that is cleared within 5.1 seconds.
	/// At 50 health in offline mode it heals 20, to 70, and the slot still reports itself
	/// available.
	/// </summary>
	[Fact]
	public void HealthKitAtFullHealthOnlyShowsItsMessageAndBelowItHealsTwentyOffline()
	{
		MainMenuManger main = Match(out PlayerController player);
		main.inventoryController.weaponPickup(Weapon(WeaponInfo.weaponName.HealthKit, WeaponInfo.weaponCategory.Health));
		InventoryButtonData slot = main.inventoryController.inventoryButtons[0];
		Stats stats = player.GetComponent<Stats>();
		slot.onSelect();
		Assert.Equal("Health Already 100%", slot.healthText.text);
		Assert.Equal(100, stats.health);
		Assert.Equal(WeaponInfo.weaponName.HealthKit, slot.getName());
		EngineHost.Run(5.1f);
		Assert.Equal("", slot.healthText.text);
		stats.health = 50;
		GameConstants.isOffLineMode = true;
		slot.onSelect();
		Assert.Equal(70, stats.health);
		Assert.True(slot.isAvailable());
	}

	[Fact]
	public void QuitSlidesThePopUpInAndContinueEndsTheOfflineMatchInVictory()
	{
		MainMenuManger main = Match(out PlayerController player);
		player.playerData.pRank = 1;
		player.playerData.pScore = 42;
		GameConstants.isOffLineMode = true;
		// The pop-up starts off screen at x -666. After quitting and 1.1 seconds it has slid to x
		// 0 and the HUD is hidden.
		main.popUpScreen.transform.localPosition = new Vector3(-666, 0, 0);
		main.OnQuitOffLineMode();
		EngineHost.Run(1.1f);
		Assert.Equal(0, main.popUpScreen.transform.localPosition.x, 2);
		Assert.False(main.hud.activeSelf);
		// With rank 1, continuing offline closes the pop-up, opens victory and records the
		// battle-won achievement. The win screen shows rank 1 and score 42.
		main.popUpScreen.GetComponent<PopUpController>().OnContinueOffLine();
		Assert.False(main.popUpScreen.activeSelf);
		Assert.Equal(MenuManager.MenuStates.VICTORY, Shown());
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement_ONLINEBATTLEWON"));
		LevelWinScreen win = Find<MenuManager>().screens[(int)MenuManager.MenuStates.VICTORY].GetComponent<LevelWinScreen>();
		Assert.Equal("1", win.rank.text);
		Assert.Equal("42", win.score.text);
	}

	[Fact]
	public void GameCompleteFailsAnyOtherRankOfflineAndOnlineThenDisconnects()
	{
		MainMenuManger main = Match(out PlayerController player);
		// Rank 2 counts as a loss: offline, GameComplete opens LEVELFAILED.
		player.playerData.pRank = 2;
		GameConstants.isOffLineMode = true;
		main.GameComplete();
		Assert.Equal(MenuManager.MenuStates.LEVELFAILED, Shown());
		// Online, the same rank opens FAIL without the won achievement. After 0.6 seconds the mini
		// map of the disabled multiplayer UI is hidden and no PlayerController remains.
		GameConstants.isOffLineMode = false;
		main.mulUI = Scenes.Make<MultiplayerUIController>("Multiplayer");
		main.mulUI.enabled = false;
		main.mulUI.miniMapUI.SetActive(true);
		Scenes.Obj("Photon").AddComponent<PhotonConnectionManager>();
		main.GameComplete();
		Assert.Equal(MenuManager.MenuStates.FAIL, Shown());
		Assert.Equal(0, PlayerPrefs.GetInt("Achievement_ONLINEBATTLEWON"));
		EngineHost.Run(0.6f);
		Assert.False(main.mulUI.miniMapUI.activeSelf);
		Assert.Null(Find<PlayerController>());
	}

	[Fact]
	public void SpectatingHidesTheHudAndAKillMessageClearsThreeSecondsAfterTheLastKill()
	{
		MainMenuManger main = Match(out PlayerController player);
		main.popUpScreen.SetActive(true);
		// Spectating fills the message with the given name, hides the HUD and shows the cancel
		// button.
		main.spectatingMsgFn("Bob");
		Assert.Equal("Spectating: Bob", main.spectatingMsg.text);
		Assert.False(main.hud.activeSelf);
		Assert.True(main.cancelBtn.activeSelf);
		main.killMessageFn("Ann", "Bob");
		Assert.Equal("Ann eliminated Bob", main.killMessage.text);
		// The second kill message arrives two seconds after the first. At four seconds it still
		// shows, although three seconds have passed since the first, so the clear delay restarts
		// on each kill. It is cleared at 5.1 seconds, 3.1 after the second kill.
		EngineHost.Run(2f);
		main.killMessageFn("Ann", "Cid");
		EngineHost.Run(2f);
		Assert.Equal("Ann eliminated Cid", main.killMessage.text);
		Assert.Equal(-666f, main.popUpScreen.transform.localPosition.x, 1);
		EngineHost.Run(1.1f);
		Assert.Equal("", main.killMessage.text);
	}
}
