/*
 * Character-selection screen: on Start it unlocks every kill-gated character whose threshold the
 * stored TotalKills has reached, then slides the character row so the browsed index is in view.
 * The browsed index (selectedCharacter) is kept apart from the stored choice in
 * PreferenceManager.SelectedCharacter. It changes on next and previous, and after each change
 * SetupMenu redraws panels, buttons and counters from both values. Characters are unlocked by
 * kills, by a rewarded video (WatchAd, then UnlockCharacter) or by purchase (characterUnlock calls
 * one inApp method, whose success handler unlocks and selects). pos, players and playerAnim use
 * the same index as CharacterInfoManager's characters.
 */
using GameAnalyticsSDK;
using Tapdaq;
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectionController : MonoBehaviour
{
	public Vector3[] pos;
	public GameObject PlayerParent;
	public Material MainPlayerMaterial;
	public Text AdBtnText;
	public GameObject[] players;
	public Text TotalKills;
	public Text gemsCount;
	public Text CoinsCount;
	public Animator[] playerAnim;
	public GameObject GemsScreen;

	public GameObject unlockedByKillsPanel;
	public GameObject unlockedByIAPPanel;
	public Button selectedButton;
	public Sprite selectedSprite;
	public Sprite unselectedSprite;
	public Text unlockedByKillsText;
	public Text iapPriceText;

	public GameObject specialAbilityPanel;
	public Text specialAbilityDescriptionText;

	/// <summary>
	/// Index of the character being browsed; it starts at the stored selection and the clamps in
	/// next and previous keep it within 0 to characters.Length - 1.
	/// </summary>
	private int selectedCharacter;
	/// <summary>
	/// Set on the first WatchAd press that finds no ready ad, so only that press requests a
	/// rewarded load; this class never clears it.
	/// </summary>
	private bool isRewardedAdRequestSent;

	private void Start()
	{
		selectedCharacter = PreferenceManager.SelectedCharacter;
		// A missing key yields 0, so with no stored kills only characters whose unlockAtKills is 0
		// or less pass the check below.
		int totalKills = PlayerPrefs.GetInt("TotalKills");
		// Checking if any characters can be unlocked using Kills
		for (int i = 0; i < CharacterInfoManager.Instance.characters.Length; i++)
		{
			// Conditions to check if the character can be unlocked
			if (CharacterInfoManager.Instance.characters[i].isUnlockedByKills == true
			    && totalKills >= CharacterInfoManager.Instance.characters[i].unlockAtKills
			    && PreferenceManager.IsCharacterUnlocked(i) == false)
			{
				//Unlocking the character
				PreferenceManager.UnlockCharacter(i);
				// Event names count from 1: index 8 is logged as Stickman9, the same number the
				// inApp events use for that index.
				GAManager.Instance.LogDesignEvent("ChacaterSelection:Stickman" + (i + 1) + ":UnlockedByKills");
			}
		}

		// SetupMenu runs after the unlock loop so the panels already show characters just unlocked
		// by kills as unlocked.
		SetupMenu();

		// Moving the parent to pos[i] brings character i into view; that figure is then pulled
		// forward to z 0 and switched to its fight animation.
		LeanTween.moveLocal(PlayerParent, pos[selectedCharacter], 1f);

		LeanTween.moveLocalZ(players[selectedCharacter], 0, 0.5f);
		playerAnim[selectedCharacter].SetTrigger("FightMode");
	}

	private void Update()
	{
	}

	public void OnBattle()
	{
		GAManager.Instance.LogProgressionEvent(GAProgressionStatus.Start,
			"USM",
			"Start",
			"CharacterSelectionBattleNow",
			0);
		MenuManager.Instance.LoadMenu(MenuManager.MenuStates.MODE);
	}

	public void OnBack()
	{
		MenuManager.Instance.OnBack();
	}

	public void OnNextCharacter()
	{
		selectedCharacter++;
		// Clamps at the last index: with 13 characters, pressing next at 12 gives 13, which
		// becomes 12 again.
		selectedCharacter = (selectedCharacter >= CharacterInfoManager.Instance.characters.Length) ? CharacterInfoManager.Instance.characters.Length - 1 : selectedCharacter;
		SetupMenu();


		LeanTween.moveLocal(PlayerParent, pos[selectedCharacter], 0.5f);

		LeanTween.moveLocalZ(players[selectedCharacter], 0, 0.5f);
		playerAnim[selectedCharacter].SetTrigger("FightMode");

		// Sends the character just left back to z 1.8 and idle, the resting depth for figures not
		// being browsed.
		LeanTween.moveLocalZ(players[selectedCharacter - 1], 1.8f, 0.5f);
		playerAnim[selectedCharacter - 1].SetTrigger("idleMode");
	}

	public void OnPreviousCharacter()
	{
		selectedCharacter--;
		// Clamps at the first index, so -1 becomes 0.
		selectedCharacter = (selectedCharacter <= 0) ? 0 : selectedCharacter;
		SetupMenu();


		LeanTween.moveLocal(PlayerParent, pos[selectedCharacter], 0.5f);

		LeanTween.moveLocalZ(players[selectedCharacter], 0, 0.5f);
		playerAnim[selectedCharacter].SetTrigger("FightMode");

		// Mirrors the next button: the figure at the following index returns to the back row and
		// idles.
		LeanTween.moveLocalZ(players[selectedCharacter + 1], 1.8f, 0.5f);
		playerAnim[selectedCharacter + 1].SetTrigger("idleMode");
	}

	public void WatchAd()
	{
		// A ready ad is shown with UnlockCharacter as its reward callback; otherwise a load is
		// requested and the button text reports the miss.
		if (TapdaqManager.Instance.IsRewardedAdReady())
		{
			TapdaqManager.Instance.ShowRewardedVideo(UnlockCharacter);
		} else
		{
			if (isRewardedAdRequestSent == false)
			{
				TapdaqManager.Instance.LoadAd(AdTypes.Rewarded);
				isRewardedAdRequestSent = true;
			}
			AdBtnText.text = "Ad not Available";
			// Invoke looks the method up by name, so renaming DisableText breaks the one-second
			// reset of the button text.
			Invoke("DisableText", 1f);
		}
	}

	/// <summary>
	/// The optional reward parameter lets this method serve as the video callback; the amount is
	/// ignored, and the browsed character is unlocked and selected.
	/// </summary>
	void UnlockCharacter(TDVideoReward reward = null)
	{
		PreferenceManager.UnlockCharacter(selectedCharacter);
		PreferenceManager.SelectedCharacter = selectedCharacter;
		SetupMenu();
		// Requests the next rewarded video right away so another one can be ready for a later
		// unlock.
		TapdaqManager.Instance.LoadAd(AdTypes.Rewarded);
		GAManager.Instance.LogDesignEvent("ChacaterSelection:Stickman"+ (selectedCharacter + 1) + ":UnlockedByVideo");
	}

	private void DisableText()
	{
		AdBtnText.text = string.Empty;
	}
	public void OnSelectedBtn()
	{
		// Locked characters cannot become the stored choice; pressing select on one does nothing.
		if (PreferenceManager.IsCharacterUnlocked(selectedCharacter) == true)
		{
			PreferenceManager.SelectedCharacter = selectedCharacter;
			SetupMenu();
		}
	}

	public void selectionBtnPressed()
	{
	}

	public void inApp()
	{
	}

	public void characterUnlock()
	{
		// Purchases exist only for indices 8 to 12; any other index falls through every check and
		// nothing is bought.
		if (selectedCharacter == 8)
		{
			inAppTourist();
		}

		if (selectedCharacter == 9)
		{
			inAppNinja();
		}

		if (selectedCharacter == 10)
		{
			inAppBossRed();
		}

		if (selectedCharacter == 11)
		{
			inAppBossSuited();
		}

		if (selectedCharacter == 12)
		{
			inAppM42();
		}
	}

	public void inAppTourist()
	{
		InAppHandler.Purchase_Char1();
		GAManager.Instance.LogDesignEvent("ChacaterSelection:Stickman9:IAP:Clicked");

		// A new handler is added on every press; InAppHandler clears them once the purchase
		// answers, so each press's handlers answer its own purchase alone.
		InAppHandler.InAppSuccess += delegate
		{
			// Reads selectedCharacter when the purchase answers, not when the button was pressed,
			// so it unlocks and selects whichever character is browsed at that moment.
			PreferenceManager.UnlockCharacter(selectedCharacter);
			PreferenceManager.SelectedCharacter = selectedCharacter;
			SetupMenu();
			AchievementsManager.Instance.IncrementAchievement(AchievementInfo.AchievementType.CHARACTERUNLOCK, 1);
			GAManager.Instance.LogDesignEvent("ChacaterSelection:Stickman9:IAP:Success");
		};

		InAppHandler.InAppFailed += delegate
		{
			GAManager.Instance.LogDesignEvent("ChacaterSelection:Stickman9:IAP:Failed");
		};
	}

	public void inAppNinja()
	{
		InAppHandler.Purchase_Char();
		GAManager.Instance.LogDesignEvent("ChacaterSelection:Stickman10:IAP:Clicked");

		InAppHandler.InAppSuccess += delegate
		{
			PreferenceManager.UnlockCharacter(selectedCharacter);
			PreferenceManager.SelectedCharacter = selectedCharacter;
			SetupMenu();
			AchievementsManager.Instance.IncrementAchievement(AchievementInfo.AchievementType.CHARACTERUNLOCK, 1);
			GAManager.Instance.LogDesignEvent("ChacaterSelection:Stickman10:IAP:Success");
		};

		InAppHandler.InAppFailed += delegate
		{
			GAManager.Instance.LogDesignEvent("ChacaterSelection:Stickman10:IAP:Failed");
		};
	}

	public void inAppBossRed()
	{
		InAppHandler.Purchase_Char2();
		GAManager.Instance.LogDesignEvent("ChacaterSelection:Stickman11:IAP:Clicked");

		InAppHandler.InAppSuccess += delegate
		{
			PreferenceManager.UnlockCharacter(selectedCharacter);
			PreferenceManager.SelectedCharacter = selectedCharacter;
			SetupMenu();
			AchievementsManager.Instance.IncrementAchievement(AchievementInfo.AchievementType.CHARACTERUNLOCK, 1);
			GAManager.Instance.LogDesignEvent("ChacaterSelection:Stickman11:IAP:Success");
		};

		InAppHandler.InAppFailed += delegate
		{
			GAManager.Instance.LogDesignEvent("ChacaterSelection:Stickman11:IAP:Failed");
		};
	}

	public void inAppBossSuited()
	{
		InAppHandler.Purchase_Char3();
		GAManager.Instance.LogDesignEvent("ChacaterSelection:Stickman12:IAP:Clicked");

		InAppHandler.InAppSuccess += delegate
		{
			PreferenceManager.UnlockCharacter(selectedCharacter);
			PreferenceManager.SelectedCharacter = selectedCharacter;
			SetupMenu();
			AchievementsManager.Instance.IncrementAchievement(AchievementInfo.AchievementType.CHARACTERUNLOCK, 1);
			GAManager.Instance.LogDesignEvent("ChacaterSelection:Stickman12:IAP:Success");
		};

		InAppHandler.InAppFailed += delegate
		{
			GAManager.Instance.LogDesignEvent("ChacaterSelection:Stickman12:IAP:Failed");
		};
	}

	public void inAppM42()
	{
		InAppHandler.Purchase_Char3();
		GAManager.Instance.LogDesignEvent("ChacaterSelection:Stickman13:IAP:Clicked");

		InAppHandler.InAppSuccess += delegate
		{
			PreferenceManager.UnlockCharacter(selectedCharacter);
			PreferenceManager.SelectedCharacter = selectedCharacter;
			SetupMenu();
			AchievementsManager.Instance.IncrementAchievement(AchievementInfo.AchievementType.CHARACTERUNLOCK, 1);
			GAManager.Instance.LogDesignEvent("ChacaterSelection:Stickman13:IAP:Success");
		};

		InAppHandler.InAppFailed += delegate
		{
			GAManager.Instance.LogDesignEvent("ChacaterSelection:Stickman13:IAP:Failed");
		};
	}

	public void inAppSuccess()
	{
		// Adds the number currently shown in gemsCount to the stored total, e.g. shown 20 and
		// stored 30 store 50; int.Parse throws if the text is not a plain integer.
		int oldGems = int.Parse(gemsCount.text);
		int newgems = oldGems + PreferenceManager.getGems();
		PreferenceManager.setGems(newgems);
		gemsCount.text = PreferenceManager.getGems().ToString();
	}

	public void UpdateGems()
	{
		gemsCount.text = PreferenceManager.getGems().ToString();
	}

	/// <summary>
	/// Redraws the screen for the browsed character: the kills and purchase panels appear only
	/// while it is locked, and the select button appears only once it is unlocked, showing the
	/// selected sprite when it is also the stored choice.
	/// </summary>
	private void SetupMenu()
	{
		CharacterInfo selectedInfo = CharacterInfoManager.Instance.characters[selectedCharacter];
		unlockedByKillsPanel.SetActive(selectedInfo.isUnlockedByKills &&
			PreferenceManager.IsCharacterUnlocked(selectedCharacter) == false);
		unlockedByIAPPanel.SetActive(selectedInfo.isUnlockedByIAP &&
			PreferenceManager.IsCharacterUnlocked(selectedCharacter) == false);
		unlockedByKillsText.text = selectedInfo.unlockAtKills.ToString();
		selectedButton.gameObject.SetActive(PreferenceManager.IsCharacterUnlocked(selectedCharacter));
		selectedButton.image.sprite = PreferenceManager.SelectedCharacter == selectedCharacter ? selectedSprite : unselectedSprite;
		iapPriceText.text = selectedInfo.iapPrice.ToString();

		gemsCount.text = PreferenceManager.getGems().ToString();
		CoinsCount.text = PlayerPrefs.GetInt("TotalCoins", 0).ToString();
		TotalKills.text = PlayerPrefs.GetInt("TotalKills", 0).ToString();
		specialAbilityPanel.SetActive(selectedInfo.haveSpecialAbility);
		specialAbilityDescriptionText.text = selectedInfo.specialAbilityDescprition;

		// The shared player material takes a new texture only for the stored choice, so browsing a
		// character without selecting it leaves the in-game look unchanged.
		if (PreferenceManager.SelectedCharacter == selectedCharacter)
		{
			MainPlayerMaterial.mainTexture = CharacterInfoManager.Instance.characters[selectedCharacter].texture;
		}
	}
}
