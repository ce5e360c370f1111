/*
 * Runs the in-match UI around the end of a battle: the kill feed, the spectating view, the quit
 * and cancel pop-ups, and the choice between the victory, failed and fail menus. Start counts the
 * battle, requests an end-of-level ad and sets the canvas to scale by screen height. The cancel
 * handlers hide the HUD, map and pop-up and then call GameComplete. GameComplete picks a menu from
 * the player's rank and the mode, and in online mode disconnects half a second later through
 * MultiplayerUIController. isGameEnd keeps the cancel button from reappearing if spectating begins
 * after the match has ended.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using SA.Common.Pattern;

public class MainMenuManger : MonoBehaviour
{
	public Text killCount;
	public GameObject hud;
	public GameObject map;
	public GameObject cancelBtn;
	public Text killMessage;
	public Text spectatingMsg;
    public LevelWinScreen WinScreen;
	public PlayerController player;
	public InventoryGunController gunController;
	public InventoryUIController inventoryController;
	public GameObject joyStick;

	public MultiplayerUIController mulUI;

	public GameObject LeaderBoard;

	public GameObject popUpScreen;

    public GameObject miniMap;

    /// <summary>
    /// Set by the cancel and tutorial-exit handlers and read only by
    /// hideComponentsForSpectatingMode.
    /// </summary>
    private bool isGameEnd = false;

    void Start ()
	{
        // The battle count is raised before the ad request so that the request receives the new
        // count.
        GameConstants.currentBattleCount += 1;
        NORRELIATapdaqHandler.Instance.RequestLevelEndAd(GameConstants.currentBattleCount);
        Admanager.Instance.loadAd ();
        Canvas canvas = FindObjectOfType<Canvas> ();
        Debug.Log("jalralin2-------------:"+ canvas);
        if (canvas)
        {
            CanvasScaler scaler = canvas.transform.GetComponent<CanvasScaler>();
            Debug.Log("jalralin2-------------:" + scaler);
            if (scaler)
            {
                // A weight of 1 means the UI scales with screen height alone, whatever the width.
                scaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
                scaler.matchWidthOrHeight = 1;
            }
        }
    }

	// Update is called once per frame
	void Update () {

	}

	public void killMessageFn( string killer, string killed)
	{

		killMessage.text = string.Format("{0} eliminated {1}",killer,killed);
		// Cancelling any pending reset restarts the 3-second window. Without it, the timer from an
		// earlier kill would clear a newer message early.
		CancelInvoke ("resetMessage");
		Invoke ("resetMessage", 3);
	}

	public void spectatingMsgFn(string playerName)
	{
		spectatingMsg.text = "Spectating: " + playerName;
		hideComponentsForSpectatingMode ();
		// Any open pop-up is forced back out of view when spectating begins.
		PopUpController popController = FindObjectOfType<PopUpController> ();
		if (popController != null) {
            popController.movePopBackForcfully();
		}
	}

	void resetMessage()
	{
		killMessage.text = string.Empty;
	}

	/// <summary>
	/// Rank 1 loads the victory menu and the win screen and increments the won-battle achievement
	/// in either mode. Any other rank, or no player found at all, loads LEVELFAILED offline or FAIL
	/// online. Health bars are destroyed first so they do not remain over the end screens.
	/// </summary>
	public void GameComplete()
	{
        Debug.Log("jalralin------------01");
        if (GameConstants.isOffLineMode)
        {
            Debug.Log("jalralin------------02");
            if (miniMap)
            {
                miniMap.SetActive(false);
            }
        }
        Debug.Log("jalralin------------03");
        destroyHealthBars();
        Debug.Log("jalralin------------04");
        // A destroyed Unity object also tests false, so a stale reference is replaced by looking
        // the player up by its tag.
        if (!player)
        {
            Debug.Log("jalralin------------05");
            GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
            if (playerObj)
            {
                Debug.Log("jalralin------------06");
                player = playerObj.GetComponent<PlayerController>();
            }
            Debug.Log("jalralin------------07");
        }
        if (player)
        {
            Debug.Log("jalralin------------08");
            if (player.playerData.pRank == 1)
            {
                Debug.Log("jalralin------------09");
                MenuManager.Instance.LoadMenu(MenuManager.MenuStates.VICTORY);
                WinScreen.GameComplete(player.playerData.pRank, player.playerData.pScore);
                AchievementsManager.Instance.IncrementAchievement(AchievementInfo.AchievementType.ONLINEBATTLEWON, 1);
            }
            else
            {
                Debug.Log("jalralin------------10");
                if (GameConstants.isOffLineMode)
                {
                    Debug.Log("jalralin------------11");
                    // The failure is logged with the mission name built from the level; level 5
                    // gives "Mission5Failed".
                    GAManager.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "USM", "Missions", string.Format("Mission{0}Failed", GameConstants.selectedLevel));
                    MenuManager.Instance.LoadMenu(MenuManager.MenuStates.LEVELFAILED);
                }
                else
                {
                    Debug.Log("jalralin------------12");
                    MenuManager.Instance.LoadMenu(MenuManager.MenuStates.FAIL);
                }
            }
        }
        else
        {
            Debug.Log("jalralin------------13");
            if (GameConstants.isOffLineMode)
            {
                GAManager.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "USM", "Missions", string.Format("Mission{0}Failed", GameConstants.selectedLevel));
                MenuManager.Instance.LoadMenu(MenuManager.MenuStates.LEVELFAILED);
            }
            else
            {
                MenuManager.Instance.LoadMenu(MenuManager.MenuStates.FAIL);
            }
            Debug.Log("jalralin------------14");
        }
        if (!GameConstants.isOffLineMode)
        {
            Debug.Log("jalralin------------15");
            spectatingMsg.text = string.Empty;
            // The spectating text is cleared now, and the disconnect runs half a second later
            // through Invoke.
            Invoke("disconnectPlayer", 0.5f);
        }
	}

	/// <summary>
	/// Tears down the session through MultiplayerUIController.onDisconnect, then shows the
	/// level-end ad requested in Start.
	/// </summary>
	void disconnectPlayer()
	{
        
        mulUI.onDisconnect();
		spectatingMsg.text = string.Empty;
        NORRELIATapdaqHandler.Instance.ShowLevelEndAd();
    }

	public void hideComponentsForSpectatingMode()
	{
		hud.SetActive (false);
        // The cancel button is offered only while the match has not ended.
        if (!isGameEnd)
            cancelBtn.SetActive (true);
		map.SetActive (false);
		HealthDecremental hDecremental =  FindObjectOfType <HealthDecremental>();
		if(hDecremental)
		{
			hDecremental.setCamLight (true);
		}
	}



    public void rePLay()
    {
        WinScreen.gameObject.SetActive(false);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
    }
		
	/// <summary>
	/// Disabling the timer Text stops the countdown display before GameComplete runs. isGameEnd is
	/// set only after GameComplete returns.
	/// </summary>
	public void onCancelSpectating()
	{
		cancelBtn.SetActive (false);
		hud.SetActive (false);
		map.SetActive (false);
		popUpScreen.SetActive (false);
		mulUI.timeUpdater.enabled = false;
		GameComplete ();
        isGameEnd = true;
	}

	/// <summary>
	/// Offline counterpart of onCancelSpectating; it leaves the multiplayer timer alone.
	/// </summary>
	public void OnCancelSpectatingOfLineMode()
	{
		cancelBtn.SetActive (false);
		hud.SetActive (false);
		map.SetActive (false);
		popUpScreen.SetActive (false);
		GameComplete ();
        isGameEnd = true;
    }



    /// <summary>
    /// Leaves tutorial mode without GameComplete, so no result menu or disconnect happens; it goes
    /// straight to character selection.
    /// </summary>
    public void OnCancelTutorialMode()
    {
        cancelBtn.SetActive(false);
        hud.SetActive(false);
        map.SetActive(false);
        popUpScreen.SetActive(false);
        isGameEnd = true;
        MenuManager.Instance.LoadMenu(MenuManager.MenuStates.CHARACTERSELECTION);
    }

    /// <summary>
    /// Shows the quit pop-up and slides it to local x 0 over one second with LeanTween, hiding the
    /// HUD and the online timer text.
    /// </summary>
    public void OnQuit()
	{
		mulUI.timeUpdater.enabled = false;
		popUpScreen.SetActive (true);
        LeanTween.moveLocalX(popUpScreen, 0, 1);
        hud.SetActive(false);
	}

	public void OnQuitOffLineMode()
	{
		popUpScreen.SetActive (true);
        LeanTween.moveLocalX(popUpScreen, 0, 1);
        hud.SetActive(false);
    }


	public void onGameConnected()
	{
		hud.SetActive (true);
		map.SetActive (true);
	}

	/// <summary>
	/// The current alive count becomes the player's rank before the match ends. For example, 4
	/// alive gives rank 4, while a lone survivor gets rank 1, which GameComplete treats as a
	/// victory.
	/// </summary>
	public void onCancelContinue()
	{
		if(!player)
		{
			player = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerController> ();
		}
		player.playerData.pRank = GameConstants.aliveCount;
		onCancelSpectating ();
	}

	public void EnableTimer()
	{
		mulUI.timeUpdater.enabled = true;
	}


    /// <summary>
    /// Destroys every object tagged HealthBars; GameComplete calls it before loading any result
    /// menu.
    /// </summary>
    public void destroyHealthBars()
    {
        GameObject[] healthBars = GameObject.FindGameObjectsWithTag("HealthBars");
        foreach (var item in healthBars)
        {
            Destroy(item);
        }
    }

}
