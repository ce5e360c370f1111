/*
 * Main menu buttons: Play sends players with five or more levels played to character selection and
 * others to the tutorial loading screen, setting the tutorial flag to match. It then closes the
 * menu ad and logs a start event.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour
{
	void Start()
	{
	}

	private void Update()
	{

	}

	public void OnPlay()
	{
		if (PreferenceManager.getLevelsPlayed() >= 5)
		{
			MenuManager.Instance.LoadMenu(MenuManager.MenuStates.CHARACTERSELECTION);
			GameConstants.isTutorialMode = false;
		}

		else
		{
			MenuManager.Instance.LoadMenu(MenuManager.MenuStates.LOADING);
			GameConstants.isTutorialMode = true;
		}

		NORRELIATapdaqHandler.Instance.CloseMenuAd ();
		GAManager.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start,
			"USM",
			"Start",
			"MainMenuPlay",
			0);
	}

	public void OnRemoveAds()
	{
	}

	public void OnRateUs()
	{
		MenuManager.Instance.LoadMenu(MenuManager.MenuStates.RATEUS);
		NORRELIATapdaqHandler.Instance.CloseMenuAd ();
	}

	public void OnPopUp()
	{
		MenuManager.Instance.LoadMenu(MenuManager.MenuStates.POPUP);
	}
}
