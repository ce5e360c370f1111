/*
 * Pop-up panel on the play screen: its continue buttons forward to the scene's MainMenuManger when
 * one exists, and its cancel buttons slide the panel off to local x -666 over one second.
 * Cancelling restores the HUD only while the player is alive. OnCancel also restarts the timer
 * outside offline mode.
 */
using UnityEngine;

public class PopUpController : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void OnContinue()
	{
		MainMenuManger mainMenu = FindObjectOfType<MainMenuManger>();
		if (mainMenu != null)
		{
			mainMenu.onCancelContinue();
		}
	}
	
	public void OnContinueOffLine()
	{
		MainMenuManger mainMenu = FindObjectOfType<MainMenuManger>();
		if (mainMenu != null)
		{
			mainMenu.OnCancelSpectatingOfLineMode();
		}
	}

	public void OnContinueTutorialMode()
	{
		MainMenuManger mainMenu = FindObjectOfType<MainMenuManger>();
		if (mainMenu != null)
		{
			mainMenu.OnCancelTutorialMode();
		}
	}

	public void movePopBackForcfully()
	{
		LeanTween.moveLocalX(this.gameObject, -666f, 1f);
	}

	public void OnCancel()
	{
		LeanTween.moveLocalX(this.gameObject, -666f, 1f);
		MainMenuManger mainMenu = FindObjectOfType<MainMenuManger>();
		if (FindObjectOfType<PlayerController>().AmIDead == false && mainMenu != null)
		{
			mainMenu.hud.SetActive(true);
		}
		if (GameConstants.isOffLineMode == false && mainMenu != null)
		{
			mainMenu.EnableTimer();
		}
	}

	/// <summary>
	/// Unlike OnCancel it has no timer step, so offline play gets the HUD back without restarting
	/// the timer.
	/// </summary>
	public void OnCancelOffLine()
	{
		LeanTween.moveLocalX(this.gameObject, -666f, 1f);
		MainMenuManger mainMenu = FindObjectOfType<MainMenuManger>();
		if (FindObjectOfType<PlayerController>().AmIDead == false && mainMenu != null)
		{
			mainMenu.hud.SetActive(true);
		}
	}
}
