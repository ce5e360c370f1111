/*
 * Keeps each setting under its own PlayerPrefs key, read with a default of 0. A fresh install
 * therefore has character 0 selected, no gems, no levels played and every flag clear. The flag
 * setters take no argument and write 1, and nothing here sets them back to 0. Character unlocks
 * use one key per index.
 */
using UnityEngine;

/// <summary>
/// Saved progress over PlayerPrefs. The get* flags read 1 once their set* has been called.
/// </summary>
public static class PreferenceManager
{
	public static int SelectedCharacter
	{
		get { return PlayerPrefs.GetInt("SelectedCharacter", 0); }
		set { PlayerPrefs.SetInt("SelectedCharacter", value); }
	}

	// The first character is unlocked from the start.
	public static bool IsCharacterUnlocked(int index)
	{
		// Index 0 answers true without reading prefs. Any other index needs a stored 1, as in
		// index 3 reading "CharacterUnlocked3".
		return index == 0 || PlayerPrefs.GetInt("CharacterUnlocked" + index, 0) == 1;
	}

	public static void UnlockCharacter(int index)
	{
		PlayerPrefs.SetInt("CharacterUnlocked" + index, 1);
	}

	public static int getGems()
	{
		return PlayerPrefs.GetInt("Gems", 0);
	}

	/// <summary>
	/// Stores the given total rather than adding to it, so callers must add to getGems()
	/// themselves.
	/// </summary>
	public static void setGems(int gems)
	{
		PlayerPrefs.SetInt("Gems", gems);
	}

	public static int getLevelsPlayed()
	{
		return PlayerPrefs.GetInt("LevelsPlayed", 0);
	}

	/// <summary>
	/// Stores the given total, so counting a played level means passing getLevelsPlayed() + 1.
	/// </summary>
	public static void setLevelsPlayed(int levels)
	{
		PlayerPrefs.SetInt("LevelsPlayed", levels);
	}

	public static int getIsOnlineMode()
	{
		return PlayerPrefs.GetInt("IsOnlineMode", 0);
	}

	public static void setIsOnlineMode()
	{
		PlayerPrefs.SetInt("IsOnlineMode", 1);
	}

	public static int getIsPlayerSwipe()
	{
		return PlayerPrefs.GetInt("IsPlayerSwipe", 0);
	}

	public static void setIsPlayerSwipe()
	{
		PlayerPrefs.SetInt("IsPlayerSwipe", 1);
	}

	public static int getMovementTutorial()
	{
		return PlayerPrefs.GetInt("MovementTutorial", 0);
	}

	public static void setMovementTutorial()
	{
		PlayerPrefs.SetInt("MovementTutorial", 1);
	}

	public static int getPunchTutorial()
	{
		return PlayerPrefs.GetInt("PunchTutorial", 0);
	}

	public static void setPunchTutorial()
	{
		PlayerPrefs.SetInt("PunchTutorial", 1);
	}

	public static int getShootingTutorial()
	{
		return PlayerPrefs.GetInt("ShootingTutorial", 0);
	}

	public static void setShootingTutorial()
	{
		PlayerPrefs.SetInt("ShootingTutorial", 1);
	}
}
