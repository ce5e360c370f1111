/*
 * Results screen shown when a level ends: Start clears floating health bars and shows the player's
 * remaining health, the kill count and the time bonus. It pays coins equal to health plus time
 * bonus plus 100. Kills are added to the stored PlayerScore, which is posted to the leaderboard.
 * OnNextBattle moves progress forward and routes to character selection or loading.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteController : MonoBehaviour
{
	public Text helathBonus;
	public Text killBonus;
	public Text timeBonus;
	public Text TotalCoins;
	public Text TotalKills;
	/// <summary>
	/// True when the screen reports a lost level; it stops both the levels-played count and the
	/// level number from advancing.
	/// </summary>
	public bool isFailure;

	private void Start()
	{
		DeatroyHealthBars();

		// The level's player, prebuilt in a story level or spawned in an endless one.
		helathBonus.text = FindObjectOfType<LevelController> ().playerController.GetComponent<MLSpace.Stats> ().health.ToString ();
		killBonus.text = GameConstants.playerKillCount.ToString();

		int oldScore = PlayerPrefs.GetInt ("PlayerScore", 0);
		// killBonus.text is parsed back, so the kill count added here is the same value just
		// displayed.
		PlayerPrefs.SetInt ("PlayerScore", oldScore + int.Parse (killBonus.text));
		//set this value to leaderboard Score
		int newScore = PlayerPrefs.GetInt ("PlayerScore", 0);
		LeaderBoardManager.Instance.OnAddScoreToLeaderBorad (newScore);

		if (FindObjectOfType<LevelController>().MinTime > 0)
		{
			timeBonus.text = FindObjectOfType<LevelController>().MinTime.ToString();
		}
		// TotalKills receives the cumulative score, which CharacterSelectionController compares
		// with each character's unlockAtKills.
		PlayerPrefs.SetInt("TotalKills", newScore);
		TotalKills.text = GameConstants.playerKillCount.ToString();
		int intHelathBonus = int.Parse(helathBonus.text);
		// When MinTime is not positive the label keeps its earlier text, which must still parse as
		// an integer.
		int intTimeBonus = int.Parse(timeBonus.text);
		// Example: health 80 and a time bonus of 30 pay 80 + 30 + 100 = 210 coins, which are added
		// to TotalCoins.
		int sumOfTotalCoins = intHelathBonus + intTimeBonus + 100;
		TotalCoins.text = sumOfTotalCoins.ToString();
		int prefCoins = PlayerPrefs.GetInt("TotalCoins", 0);
		PlayerPrefs.SetInt("TotalCoins", prefCoins + sumOfTotalCoins);
	}

	private void Update()
	{
	}

	public void OnNextBattle()
	{
		Admanager.Instance.showAd();
		Debug.Log ("dev2--------------------01");
		// The levels-played count only grows; replaying an earlier level leaves it as it is.
		if (isFailure == false && GameConstants.selectedLevel > PreferenceManager.getLevelsPlayed())
		{
			Debug.Log ("dev2--------------------02");
			PreferenceManager.setLevelsPlayed(GameConstants.selectedLevel);
		}
		Debug.Log ("dev2--------------------03");
		if (PreferenceManager.getIsOnlineMode() != 1 && GameConstants.selectedLevel == 5)
		{
			Debug.Log ("dev2--------------------04");
			PreferenceManager.setIsOnlineMode();
		}
		Debug.Log ("dev2--------------------05");
		if (isFailure == false)
		{
			Debug.Log ("dev2--------------------06");
			// Example: winning level 5 with 4 played stores 5, turns on online mode, sets the next
			// level to 6 and, now that 5 are played, opens character selection.
			GameConstants.selectedLevel = GameConstants.selectedLevel + 1;
		}
		Debug.Log ("dev2--------------------07");
		if (PreferenceManager.getLevelsPlayed() >= 5)
		{
			Debug.Log ("dev2--------------------08");
			MenuManager.Instance.LoadMenu(MenuManager.MenuStates.CHARACTERSELECTION);
			FindObjectOfType<TutorialScript>().LeaderBoard.SetActive(false);
		}
			
		else
		{
			Debug.Log ("dev2--------------------09");
			MenuManager.Instance.LoadMenu(MenuManager.MenuStates.LOADING);
			FindObjectOfType<TutorialScript>().LeaderBoard.SetActive(false);
		}
	}

	public void OnMenu()
	{
		Admanager.Instance.showAd();
		FindObjectOfType<TutorialScript>().LeaderBoard.SetActive(false);
		MenuManager.Instance.LoadMenu(MenuManager.MenuStates.MAINMENU);
	}

	public void DeatroyHealthBars()
	{
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("HealthBars");
		foreach (GameObject stickmanHealthBar in gameObjects)
		{
			Destroy(stickmanHealthBar);
		}
	}

	public void OnShowLeaderboard()
	{
		LeaderBoardManager.Instance.OnShowLeaderBoard ();
	}
	public void OnShowAchievements()
	{
		LeaderBoardManager.Instance.OnShowAchievements ();
	}

}
