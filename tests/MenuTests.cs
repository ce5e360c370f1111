/*
 * Tests the menu flow from splash through main menu, loading, level, mode and character selection.
 * The tests load scenes or single menus, call the controllers' button handlers and check which
 * menu MenuManager shows. Log redirects Console.Out to a StringWriter around an action, and Count
 * tallies a line in that text, so tests can check analytics, purchase results and opened links the
 * game writes. Preferences such as levels played, gems and total kills are set before the menus
 * are built or the buttons that read them are pressed.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static MenuManager.MenuStates;

public class MenuTests : GameTest
{
	// What the game wrote to the log (analytics events, opened links) while the action ran.
	public static string Log(Action action)
	{
		// The previous writer is kept so the finally block restores it even when the action
		// throws; later console output then goes back to its usual target.
		TextWriter was = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(was);
		}
		return log.ToString();
	}

	static int Count(string log, string line)
	{
		// Splitting on the whole text gives one more piece than there are occurrences. A log
		// containing the line twice splits into three pieces, so 3 - 1 = 2; a log without it gives
		// one piece and a count of 0.
		return log.Split(line).Length - 1;
	}

	/// <summary>
	/// Opens character selection, lets it start for one frame and then steps forward next times.
	/// The tests rely on Characters(n) showing character n: Characters(2) followed by select leaves
	/// SelectedCharacter at 2.
	/// </summary>
	static CharacterSelectionController Characters(int next)
	{
		Scenes.Menu(CHARACTERSELECTION);
		Frames();
		CharacterSelectionController c = Find<CharacterSelectionController>();
		for (int i = 0; i < next; i++)
		{
			c.OnNextCharacter();
		}
		return c;
	}

	/// <summary>
	/// Sets the played count, opens the mode menu and goes to level selection through the offline
	/// button. Every lock, including the infinite one, is switched on first, so the following frame
	/// shows which locks the controller turns off for that count.
	/// </summary>
	static LevelSelectionController Levels(int played)
	{
		PreferenceManager.setLevelsPlayed(played);
		Scenes.MenuScene(MODE);
		Frames();
		Find<ModeSelectionController>().OnPlayOffline();
		LevelSelectionController levels = Find<LevelSelectionController>();
		Array.ForEach(levels.lockBtn, b => b.SetActive(true));
		levels.infinityLockBtn.SetActive(true);
		Frames();
		return levels;
	}

	/// <summary>
	/// At 2.5 of its five seconds the label reads 50 %. At 5.1 seconds the splash object is gone
	/// and the main menu controller exists.
	/// </summary>
	[Fact]
	public void SplashCountsUpAndOpensTheMenuAfterFiveSeconds()
	{
		Load("Splash");
		GameState splash = Find<GameState>();
		EngineHost.Run(2.5f);
		Assert.Equal("Loading 50 %", splash.loadingLabel.text);
		EngineHost.Run(2.6f);
		Assert.NotNull(Find<MainMenuController>());
		Assert.Null(Find<GameState>());
	}

	/// <summary>
	/// With four levels played, Play opens loading in tutorial mode. After Back, setting five
	/// played sends Play to character selection with tutorial mode off.
	/// </summary>
	[Fact]
	public void MainMenuPlayOpensLoadingAtFourPlayedLevelsAndCharacterSelectionAtFive()
	{
		PreferenceManager.setLevelsPlayed(4);
		Load("Menu");
		MainMenuController main = Find<MainMenuController>();
		main.OnPlay();
		Assert.Equal(LOADING, Shown());
		Assert.True(GameConstants.isTutorialMode);
		Find<MenuManager>().OnBack();
		Assert.Equal(MAINMENU, Shown());
		PreferenceManager.setLevelsPlayed(5);
		main.OnPlay();
		Assert.Equal(CHARACTERSELECTION, Shown());
		Assert.False(GameConstants.isTutorialMode);
	}

	[Fact]
	public void MainMenuRateUsOpensTheStorePageAndGoesBackAndPopUpShows()
	{
		Load("Menu");
		MainMenuController main = Find<MainMenuController>();
		main.OnRateUs();
		Assert.Equal(RATEUS, Shown());
		// OnYes runs inside Log because the store link is written to the console as an OpenURL
		// line built from Application.identifier; the menu then returns to the main menu.
		string log = Log(() => Find<RateUsController>().OnYes());
		Assert.Contains("OpenURL market://details?id=" + Application.identifier, log);
		Assert.Equal(MAINMENU, Shown());
		main.OnPopUp();
		Assert.Equal(POPUP, Shown());
	}

	/// <summary>
	/// With four levels played, loading picks level 5 and opens the TutorialMode scene with its
	/// LevelController. With five played, a chosen level 3 is kept.
	/// </summary>
	[Fact]
	public void LoadingPicksTheNextLevelBeforeFivePlayedAndKeepsTheChosenOneAfter()
	{
		PreferenceManager.setLevelsPlayed(4);
		Load("Menu");
		Find<MainMenuController>().OnPlay();
		Frames(2);
		Assert.Equal(5, GameConstants.selectedLevel);
		Assert.Equal("TutorialMode", SceneManager.GetActiveScene().name);
		Assert.NotNull(Find<LevelController>());
		PreferenceManager.setLevelsPlayed(5);
		GameConstants.selectedLevel = 3;
		Load("Menu");
		Find<MenuManager>().LoadMenu(LOADING);
		Frames(2);
		Assert.Equal(3, GameConstants.selectedLevel);
		Assert.Equal("TutorialMode", SceneManager.GetActiveScene().name);
	}

	/// <summary>
	/// Four played levels unlock index 4 (level 5) and keep index 5 and infinite locked. Selecting
	/// locked level 6 leaves selectedLevel at 1 and no loading image. Level 5 shows the image and
	/// loads the next frame.
	/// </summary>
	[Fact]
	public void LevelSelectionUnlocksPlayedLevelsAndOpensOnlyUnlockedOnes()
	{
		LevelSelectionController levels = Levels(4);
		Assert.False(levels.lockBtn[4].activeSelf);
		Assert.True(levels.lvlNum[4].activeSelf);
		Assert.True(levels.lockBtn[5].activeSelf);
		Assert.True(levels.infinityLockBtn.activeSelf);
		levels.SelectedLvl(6);
		Frames();
		Assert.Equal(1, GameConstants.selectedLevel);
		Assert.False(levels.LoadingImage.activeSelf);
		levels.SelectedLvl(5);
		Assert.True(levels.LoadingImage.activeSelf);
		Frames();
		Assert.Equal(5, GameConstants.selectedLevel);
		Assert.Equal("TutorialMode", SceneManager.GetActiveScene().name);
	}

	/// <summary>
	/// Ten played levels unlock infinite mode. OnInfinite sets level 11, hides the tutorial
	/// leaderboard and opens loading. Back from loading and then from level selection lands on
	/// mode.
	/// </summary>
	[Fact]
	public void LevelSelectionInfiniteNeedsTenLevelsPlaysTheNextAndBackReturnsToMode()
	{
		LevelSelectionController levels = Levels(10);
		Assert.False(levels.infinityLockBtn.activeSelf);
		Assert.True(levels.InfinityTest.activeSelf);
		TutorialScript tutorial = Find<TutorialScript>();
		tutorial.LeaderBoard.SetActive(true);
		levels.OnInfinite();
		Assert.Equal(11, GameConstants.selectedLevel);
		Assert.False(tutorial.LeaderBoard.activeSelf);
		Assert.Equal(LOADING, Shown());
		Find<MenuManager>().OnBack();
		levels.OnBack();
		Assert.Equal(MODE, Shown());
	}

	/// <summary>
	/// With 150 gems, online play takes 100, leaving 50, and loads the Photon scene on the next
	/// frame. Offline first opens level selection in tutorial mode.
	/// </summary>
	[Fact]
	public void ModeOnlineTakesHundredGemsAndOpensPhotonOfflineOpensLevelSelection()
	{
		PreferenceManager.setGems(150);
		Scenes.Menu(MODE);
		Frames();
		ModeSelectionController mode = Find<ModeSelectionController>();
		Assert.Equal("150", mode.gemsCount.text);
		mode.OnPlayOffline();
		Assert.Equal(LEVELSELECTION, Shown());
		Assert.True(GameConstants.isTutorialMode);
		mode.OnPlay();
		Frames();
		Assert.Equal(50, PreferenceManager.getGems());
		Assert.Equal("Photon", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ModeOnlineWithTooFewGemsShowsTheGemsScreenAndKeepsTheGems()
	{
		// 99 is one gem short of the 100 online play takes, so the gems stay and the gems screen
		// opens instead of the Photon scene.
		PreferenceManager.setGems(99);
		Scenes.Menu(MODE);
		Frames();
		ModeSelectionController mode = Find<ModeSelectionController>();
		mode.OnPlay();
		Frames();
		Assert.Equal(99, PreferenceManager.getGems());
		Assert.True(mode.GemsScreen.activeSelf);
		Assert.NotEqual("Photon", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void CharacterSelectionUnlocksByKillsBrowsesAndSelectsOnlyUnlocked()
	{
		// With 30 total kills, character 3 is locked: selecting it leaves character 2 selected,
		// and its panel asks for 50 kills.
		PlayerPrefs.SetInt("TotalKills", 30);
		CharacterSelectionController c = Characters(2);
		Assert.Equal("30", c.TotalKills.text);
		Assert.False(PreferenceManager.IsCharacterUnlocked(3));
		c.OnSelectedBtn();
		Assert.Equal(2, PreferenceManager.SelectedCharacter);
		Assert.Equal("Double health", c.specialAbilityDescriptionText.text);
		c.OnNextCharacter();
		Assert.True(c.unlockedByKillsPanel.activeSelf);
		Assert.Equal("50", c.unlockedByKillsText.text);
		c.OnSelectedBtn();
		Assert.Equal(2, PreferenceManager.SelectedCharacter);
		// Animator triggers record each visit. Character 2 got FightMode when shown, idleMode when
		// left and FightMode when shown again; character 3 was shown once and left once.
		c.OnPreviousCharacter();
		Assert.Equal(new[] { "FightMode", "idleMode", "FightMode" }, c.playerAnim[2].triggers);
		Assert.Equal(new[] { "FightMode", "idleMode" }, c.playerAnim[3].triggers);
		Assert.False(c.unlockedByKillsPanel.activeSelf);
	}

	[Fact]
	public void CharacterRewardedAdLoadsWhenMissingThenUnlocksAndSelects()
	{
		CharacterSelectionController c = Characters(3);
		// The first call finds no ad ready, says so and leaves character 3 locked. The message
		// clears after 1.1 seconds, and the second call unlocks and selects the character.
		c.WatchAd();
		Assert.Equal("Ad not Available", c.AdBtnText.text);
		Assert.False(PreferenceManager.IsCharacterUnlocked(3));
		EngineHost.Run(1.1f);
		Assert.Equal("", c.AdBtnText.text);
		c.WatchAd();
		Assert.True(PreferenceManager.IsCharacterUnlocked(3));
		Assert.Equal(3, PreferenceManager.SelectedCharacter);
		Assert.True(c.selectedButton.gameObject.activeSelf);
	}

	[Fact]
	public void CharacterStoreUnpaidKeepsLockedAndEachPressFailsOnce()
	{
		CharacterSelectionController c = Characters(8);
		// Each press gets its own logged frame, so each shows exactly one failure line rather than
		// a growing count. Character 8 stays locked with the purchase panel shown.
		c.characterUnlock();
		string first = Log(() => Frames());
		c.characterUnlock();
		string second = Log(() => Frames());
		Assert.Equal(1, Count(first, ":IAP:Failed"));
		Assert.Equal(1, Count(second, ":IAP:Failed"));
		Assert.False(PreferenceManager.IsCharacterUnlocked(8));
		Assert.True(c.unlockedByIAPPanel.activeSelf);
	}

	[Fact]
	public void CharacterStorePaidUnlocksAndSelects()
	{
		CharacterSelectionController c = Characters(8);
		// The unlock stays pending until the next frame. That frame logs one success, then unlocks
		// and selects character 8 and hides the purchase panel.
		Billing.Store.AnswerPaidForTest();
		c.characterUnlock();
		Assert.False(PreferenceManager.IsCharacterUnlocked(8));
		string log = Log(() => Frames());
		Assert.Equal(1, Count(log, ":IAP:Success"));
		Assert.True(PreferenceManager.IsCharacterUnlocked(8));
		Assert.Equal(8, PreferenceManager.SelectedCharacter);
		Assert.False(c.unlockedByIAPPanel.activeSelf);
	}

	[Fact]
	public void BackFromModeAndCharacterSelectionReturnsToMainMenu()
	{
		// Five played levels send Play to character selection and Battle goes on to mode. Back
		// walks the chain back to the main menu, where a further Back stays on the main menu.
		PreferenceManager.setLevelsPlayed(5);
		Load("Menu");
		Find<MainMenuController>().OnPlay();
		Frames();
		Find<CharacterSelectionController>().OnBattle();
		Frames();
		Assert.Equal(MODE, Shown());
		Find<ModeSelectionController>().OnBack();
		Assert.Equal(CHARACTERSELECTION, Shown());
		Find<CharacterSelectionController>().OnBack();
		Assert.Equal(MAINMENU, Shown());
		Find<MenuManager>().OnBack();
		Assert.Equal(MAINMENU, Shown());
	}
}
