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
		// After 5 played levels, play goes to character selection and leaves tutorial mode.
		if (PreferenceManager.getLevelsPlayed() >= 5)
		{
			SingeltonBase<MenuManager>.Instance.LoadMenu(MenuManager.MenuStates.CHARACTERSELECTION);
			GameConstants.isTutorialMode = false;
		}

		else
		{
			SingeltonBase<MenuManager>.Instance.LoadMenu(MenuManager.MenuStates.LOADING);
			GameConstants.isTutorialMode = true;
		}

		SingeltonBase<NORRELIATapdaqHandler>.Instance.CloseMenuAd ();
		SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start,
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
		SingeltonBase<MenuManager>.Instance.LoadMenu(MenuManager.MenuStates.RATEUS);
		SingeltonBase<NORRELIATapdaqHandler>.Instance.CloseMenuAd ();
	}

	public void OnPopUp()
	{
		SingeltonBase<MenuManager>.Instance.LoadMenu(MenuManager.MenuStates.POPUP);
	}
}
