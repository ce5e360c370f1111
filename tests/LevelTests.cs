/*
 * Plays levels of the TutorialMode scene end to end: story levels, endless waves, the
 * level-complete and level-failed screens, and the movement, punch and gun tutorials. Each test
 * sets GameConstants.selectedLevel or saved preferences before Load, which only queues the scene
 * and runs two frames, so these values are in place when the scene is built. Time then advances
 * with EngineHost.Run, enemies fall to Shoot and the joystick is driven with Push. Results are
 * read from counters, HUD texts and the menu screen that Shown reports as active.
 */
using MLSpace;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// selectedLevel counts from 1 while levels is indexed from 0, so level 3 reads levels[2].
	/// </summary>
	static LevelsDef Level(LevelController level)
	{
		return level.levels[GameConstants.selectedLevel - 1].GetComponent<LevelsDef>();
	}

	static void Shoot(GameObject player, NPCScript enemy)
	{
		// Ten bullet hits are given at once with no frame between them; the assertions after each
		// Shoot expect that to down an enemy.
		for (int i = 0; i < 10; i++)
		{
			enemy.EnemyHitWithBullet(player);
		}
	}

	// The stick pushed fully forward.
	static void Push(CnControls.SimpleJoystick stick)
	{
		// The drag point is MovementRange straight up with x at 0, so the stick is pushed fully
		// forward.
		stick.OnDrag(new PointerEventData { position = new Vector2(0, stick.MovementRange) });
	}

	[Fact]
	public void StoryLevelCountsItsEnemiesRunsTheTimerAndCompletesWhenBothAreShot()
	{
		GameConstants.selectedLevel = 3;
		Load("TutorialMode");
		LevelController level = Find<LevelController>();
		LevelsDef def = Level(level);
		Assert.True(def.gameObject.activeSelf);
		// Right after loading, aliveCount holds the level's two enemies, and the HUD shows them
		// once 2.1 s have run.
		Assert.Equal(2, GameConstants.aliveCount);
		EngineHost.Run(2.1f);
		Assert.False(GameConstants.sandBoxMode);
		Assert.True(def.playerInputController.isLocal);
		Assert.Equal("2", level.enemyCount.text);
		// A MinTime of 27 at 2.1 s here, and a time bonus of 25 at 4.1 s further down, both fit a
		// 30-second countdown shown rounded down.
		Assert.Equal(27, level.MinTime);
		Shoot(def.player, def.enemies[0]);
		Shoot(def.player, def.enemies[1]);
		EngineHost.Run(3.1f);
		// Completion is not immediate: the screen is only read after another 3.1 s.
		Assert.Equal(MenuManager.MenuStates.LEVELCOMPLETE, Shown());
		Assert.Equal("2", level.playerKillCount.text);
		Assert.False(level.hud.gameObject.activeSelf);
	}

	[Fact]
	public void EndlessLevelSpawnsThePlayerAndTwoWavesCountsEveryEnemyAndCompletesWhenAllAreShot()
	{
		GameConstants.selectedLevel = GameConstants.progressiveLevel;
		Load("TutorialMode");
		LevelController level = Find<LevelController>();
		Assert.Equal(level.playerController.transform, level.camFollow.target);
		// Before the waves spawn, aliveCount is 1. After 2.1 s there are 12 NPCs, two waves of 6,
		// with 6 of them in guardsZone.
		Assert.Equal(1, GameConstants.aliveCount);
		EngineHost.Run(2.1f);
		Assert.Equal(12, Object.FindObjectsOfType<NPCScript>().Length);
		Assert.Equal(12, GameConstants.aliveCount);
		Assert.Equal(6, level.guardsZone.npc_list.Count);
		Assert.True(level.playerInputController.isLocal);
		foreach (NPCScript enemy in Object.FindObjectsOfType<NPCScript>())
		{
			Shoot(level.playerController.gameObject, enemy);
		}
		EngineHost.Run(3.1f);
		Assert.Equal(MenuManager.MenuStates.LEVELCOMPLETE, Shown());
		// One more frame lets the level-complete screen fill in its bonus texts before they are
		// read.
		Frames();
		LevelCompleteController complete = Complete(MenuManager.MenuStates.LEVELCOMPLETE);
		Assert.Equal("100", complete.helathBonus.text);
		Assert.Equal("12", complete.killBonus.text);
		Assert.Equal("230", complete.TotalCoins.text);
	}

	[Fact]
	public void EndlessWavesGrowEveryTwoLevelsStopAtTwelveAndScaleHealthAndDamage()
	{
		GameConstants.selectedLevel = GameConstants.progressiveLevel + 3;
		Load("TutorialMode");
		LevelController level = Find<LevelController>();
		EngineHost.Run(2.1f);
		// Three levels past progressiveLevel the two waves hold 8 each, 16 in all.
		Assert.Equal(16, GameConstants.aliveCount);
		Assert.Equal(16, Object.FindObjectsOfType<NPCScript>().Length);
		GameConstants.selectedLevel = GameConstants.progressiveLevel + 20;
		level.SpawnEnemies();
		// SpawnEnemies adds to the NPCs already there, so there are 16 + 24 = 40. aliveCount is
		// set to the new 24, not added to, which is two waves of 12, the cap.
		Assert.Equal(24, GameConstants.aliveCount);
		Assert.Equal(40, Object.FindObjectsOfType<NPCScript>().Length);
		// npc_list[19] is the last of 20 entries: 8 from the earlier spawn plus 12 from this one.
		Stats last = level.guardsZone.npc_list[19].GetComponent<Stats>();
		Assert.Equal(120, last.health);
		Assert.Equal(12, last.damage);
	}

	static LevelCompleteController Complete(MenuManager.MenuStates screen)
	{
		return Find<MenuManager>().screens[(int)screen].GetComponent<LevelCompleteController>();
	}

	[Fact]
	public void LevelCompleteAddsBonusesToCoinsReportsTheScoreAndGoesOnToTheNextLevel()
	{
		GameConstants.selectedLevel = 3;
		PlayerPrefs.SetInt("PlayerScore", 40);
		PlayerPrefs.SetInt("TotalCoins", 5);
		Load("TutorialMode");
		EngineHost.Run(4.1f);
		// Health and kill count are set after the level has run 4.1 s, so the bonuses below come
		// from these values.
		Level(Find<LevelController>()).player.GetComponent<Stats>().health = 80;
		GameConstants.playerKillCount = 2;
		MenuManager.Instance.LoadMenu(MenuManager.MenuStates.LEVELCOMPLETE);
		Frames();
		LevelCompleteController complete = Complete(MenuManager.MenuStates.LEVELCOMPLETE);
		Assert.Equal("80", complete.helathBonus.text);
		Assert.Equal("2", complete.killBonus.text);
		Assert.Equal("25", complete.timeBonus.text);
		Assert.Equal("205", complete.TotalCoins.text);
		// The saved coins, 210, are the 5 stored before loading plus the 205 shown. The saved
		// score, 42, is the earlier 40 plus 2, the kill count set above.
		Assert.Equal(210, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal(42, PlayerPrefs.GetInt("PlayerScore"));
		// The stub calls back at once, so this assertion runs before the next line.
		Social.LoadScores(LeaderBoardManager.leaderBoardId, scores => Assert.Equal(42, scores[0].value));
		System.IO.TextWriter console = System.Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter();
		// Debug.Log in the stub writes to Console, so swapping Console.Out captures what the
		// leaderboard and achievements buttons log. The old writer is restored before the checks.
		System.Console.SetOut(log);
		complete.OnShowLeaderboard();
		complete.OnShowAchievements();
		System.Console.SetOut(console);
		Assert.Contains("Leaderboard: PlayerScore 42", log.ToString());
		Assert.Contains("Achievements: ", log.ToString());
		complete.OnNextBattle();
		Assert.Equal(3, PreferenceManager.getLevelsPlayed());
		Assert.Equal(4, GameConstants.selectedLevel);
		// Winning level 3 records 3 levels played, moves on to level 4 and shows the loading
		// screen.
		Assert.Equal(MenuManager.MenuStates.LOADING, Shown());
	}

	[Fact]
	public void NoTimeBonusOnceTheTimerHasRunOut()
	{
		GameConstants.selectedLevel = 3;
		Load("TutorialMode");
		// After 31 s the 30-second timer has run out, so the time bonus is expected to be 0 and
		// the total 200.
		EngineHost.Run(31f);
		Assert.Equal(0, Find<LevelController>().MinTime);
		LevelCompleteController complete = Complete(MenuManager.MenuStates.LEVELCOMPLETE);
		MenuManager.Instance.LoadMenu(MenuManager.MenuStates.LEVELCOMPLETE);
		Frames();
		Assert.Equal("0", complete.timeBonus.text);
		Assert.Equal("200", complete.TotalCoins.text);
	}

	[Fact]
	public void NextBattleSavesProgressOnlyOnAWinAndAtLevelFiveOpensOnlineModeAndCharacterSelection()
	{
		GameConstants.selectedLevel = 5;
		PreferenceManager.setLevelsPlayed(4);
		Scenes.MenuScene(MenuManager.MenuStates.LEVELFAILED);
		// On the failed screen the button keeps levelsPlayed at 4 and the level at 5. It still
		// sets online mode to 1 and shows loading.
		Complete(MenuManager.MenuStates.LEVELFAILED).OnNextBattle();
		Assert.Equal(4, PreferenceManager.getLevelsPlayed());
		Assert.Equal(5, GameConstants.selectedLevel);
		Assert.Equal(1, PreferenceManager.getIsOnlineMode());
		Assert.Equal(MenuManager.MenuStates.LOADING, Shown());
		// Only the complete screen moves on: levelsPlayed goes from 4 to 5 and the level from 5 to
		// 6, and it opens character selection instead of loading.
		Complete(MenuManager.MenuStates.LEVELCOMPLETE).OnNextBattle();
		Assert.Equal(5, PreferenceManager.getLevelsPlayed());
		Assert.Equal(6, GameConstants.selectedLevel);
		Assert.Equal(MenuManager.MenuStates.CHARACTERSELECTION, Shown());
		Complete(MenuManager.MenuStates.LEVELCOMPLETE).OnMenu();
		Assert.Equal(MenuManager.MenuStates.MAINMENU, Shown());
	}

	[Fact]
	public void MovementTutorialHoldsTheStickUntilASwipeAndTheCheckpointCompletesTheLevel()
	{
		Load("TutorialMode");
		TutorialScript tutorial = Find<TutorialScript>();
		Assert.Equal("Use joystick to move forward", tutorial.tutorialText.text);
		EngineHost.Run(3f);
		Push(tutorial.joystick);
		EngineHost.Run(1f);
		Assert.False(tutorial.joystick.gameObject.activeSelf);
		Assert.True(tutorial.swipeHand.activeSelf);
		// Vertical reads 0 even though Push left the stick forward, so input from the hidden stick
		// is expected to be dropped while the swipe hand shows.
		Assert.Equal(0, InputManager.GetAxis("Vertical"));
		Find<TouchController>().PlayerTouchStart();
		EngineHost.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(1, 0) });
		Frames(2);
		// Called with no touches after the swipe, so the frames that follow run without the Moved
		// touch.
		EngineHost.SetTouches();
		Assert.True(tutorial.joystick.gameObject.activeSelf);
		Assert.False(tutorial.swipeHand.activeSelf);
		Assert.Equal(1, PreferenceManager.getMovementTutorial());
		Push(tutorial.joystick);
		EngineHost.Run(3f);
		Assert.Equal(MenuManager.MenuStates.LEVELCOMPLETE, Shown());
		// Finishing the movement tutorial is expected to record the first level achievement as 1
		// and to hide the tutorial HUD.
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement_LEVELS"));
		Assert.False(tutorial.hud.activeSelf);
	}

	[Fact]
	public void PunchTutorialHoldsTheStickAtEachZoneUntilAKillAndIsSavedOnceBothEnemiesAreDown()
	{
		GameConstants.selectedLevel = GameConstants.punchTutorial;
		Load("TutorialMode");
		TutorialScript tutorial = Find<TutorialScript>();
		Assert.Equal("Move towards enemy", tutorial.tutorialText.text);
		EngineHost.Run(2f);
		Push(tutorial.joystick);
		EngineHost.Run(1f);
		// After a second of pushing, the player reaches the first enemy's zone. The stick is
		// hidden and the punch button appears until that enemy is down.
		Assert.True(tutorial.PunchBtn.activeSelf);
		Assert.False(tutorial.joystick.gameObject.activeSelf);
		Assert.Equal("Tap punch button to knock down enemy", tutorial.tutorialText.text);
		LevelsDef def = Level(Find<LevelController>());
		Shoot(def.player, def.enemies[0]);
		Frames();
		Assert.True(tutorial.joystick.gameObject.activeSelf);
		Assert.False(tutorial.tutorialTextObject.activeSelf);
		Push(tutorial.joystick);
		EngineHost.Run(1f);
		Assert.False(tutorial.punchCol.activeSelf);
		Assert.False(tutorial.joystick.gameObject.activeSelf);
		Shoot(def.player, def.enemies[1]);
		EngineHost.Run(1.9f);
		// The punch tutorial is saved about two seconds after the second kill: not yet at 1.9 s,
		// but by 2.1 s.
		Assert.Equal(0, PreferenceManager.getPunchTutorial());
		EngineHost.Run(0.2f);
		Assert.Equal(1, PreferenceManager.getPunchTutorial());
	}

	[Fact]
	public void GunTutorialWaitsForThePickUpAndTheKillsThenSavesItAndOnlyTheFiringButtonIsLeft()
	{
		GameConstants.selectedLevel = GameConstants.firingTutorial;
		Load("TutorialMode");
		TutorialScript tutorial = Find<TutorialScript>();
		ButtonController buttons = Scenes.Make<ButtonController>("Buttons");
		buttons.firingLevel = GameConstants.firingTutorial;
		buttons.firingButton.AddComponent<Image>();
		// The Image and the disabled TransitionScale give the firing button state that the test
		// can read. The last assertions expect the button to turn red and its TransitionScale to
		// become enabled.
		buttons.firingButton.AddComponent<TransitionScale>().enabled = false;
		EngineHost.Run(2f);
		Assert.False(tutorial.Gun.activeSelf);
		Push(tutorial.joystick);
		EngineHost.Run(1f);
		Assert.True(tutorial.Gun.activeSelf);
		Assert.Equal("Pick up the gun", tutorial.tutorialText.text);
		EngineHost.Run(0.5f);
		// Half a second after the gun appears it is picked up, and the text moves on to firing.
		Assert.False(tutorial.Gun.activeSelf);
		Assert.Equal("Tap fire to shoot", tutorial.tutorialText.text);
		// back through the zone: the tutorial does not start again
		GameObject.FindGameObjectWithTag("Player").transform.position = Vector3.zero;
		EngineHost.Run(1f);
		Assert.False(tutorial.Gun.activeSelf);
		Assert.Equal("Tap fire to shoot", tutorial.tutorialText.text);
		LevelsDef def = Level(Find<LevelController>());
		Shoot(def.player, def.enemies[0]);
		Shoot(def.player, def.enemies[1]);
		EngineHost.Run(1.1f);
		Assert.False(tutorial.MainCanvas.activeSelf);
		Assert.Equal(1, PreferenceManager.getShootingTutorial());
		Assert.Equal(MenuManager.MenuStates.LEVELCOMPLETE, Shown());
		// Once the gun tutorial is saved, the punch button is expected hidden and only the firing
		// button left active.
		Assert.False(buttons.punchButton.activeSelf);
		Assert.True(buttons.firingButton.GetComponent<TransitionScale>().enabled);
		Assert.Equal(Color.red, buttons.firingButton.GetComponent<Image>().color);
	}

	[Fact]
	public void TutorialZonesStayOffOnceTheirTutorialIsDone()
	{
		GameConstants.selectedLevel = GameConstants.punchTutorial;
		PreferenceManager.setPunchTutorial();
		Load("TutorialMode");
		enableColliders zones = Find<enableColliders>();
		// With the punch tutorial already saved, its zone collider stays off from the start, and
		// the punch button is shown at once.
		Assert.False(zones.collider2.activeSelf);
		Assert.True(Find<TutorialScript>().PunchBtn.activeSelf);
	}
}
