/*
 * Runs three tutorials chosen by GameConstants.selectedLevel: movement, punching and firing. Start
 * shows the first prompt, and TutorialCollider calls freezeJoystick, UsePunchButton,
 * UsePunchButton2 or PickGun as the player reaches trigger zones. Each step starts a coroutine
 * that polls shared GameConstants values once per frame until a swipe, a drop in aliveCount or a
 * gun pickup occurs. It then restores controls and stores completion in PreferenceManager. If this
 * object is disabled, Unity stops its coroutines, so a step can end without recording completion.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json.Schema;
using UnityEngine.UI;
using CnControls;
public class TutorialScript : MonoBehaviour
{
    public Text tutorialText;
    public GameObject tutorialTextObject;
    public GameObject PunchBtn;
    public GameObject tutorialBot;
    public GameObject Gun;
    public SimpleJoystick joystick;
    public GameObject MainCanvas;
    public AudioSource firingAudio;
	public GameObject punchCol;
	public GameObject punchCol1;
	public GameObject LeaderBoard;
	public GameObject moveForwardHand;
	public GameObject swipeHand;
	public GameObject hud;

    // Use this for initialization
    void Start () {
        if (GameConstants.selectedLevel == GameConstants.movementTutorial)
        {
            Tutorial1Text();
        }
		if (GameConstants.selectedLevel == GameConstants.punchTutorial)
		{
			tutorialText.transform.parent.gameObject.SetActive (true);
			tutorialText.text = "Move towards enemy";
		}
		if (GameConstants.selectedLevel == GameConstants.firingTutorial)
		{
			tutorialText.transform.parent.gameObject.SetActive (true);
			tutorialText.text = "Pick up gun and swipe to aim";
		}
        // Once the punch tutorial is stored as done, the punch button is shown from the start
        // whenever this script runs.
        if (PreferenceManager.getPunchTutorial() == 1)
        {
            PunchBtn.SetActive(true);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Tutorial1Text()
    {
		// The prompt is skipped when the movement tutorial was already completed, but the start
		// event is logged either way.
		if (PreferenceManager.getMovementTutorial () != 1) {
			tutorialTextObject.SetActive (true);
			moveForwardHand.SetActive (true);
			tutorialText.text = "Use joystick to move forward";
		}
		GAManager.Instance.LogProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Start, "USM", "Start", "Tutorial1Start", 0);
    }
    IEnumerator IfSwipe()
    {
		moveForwardHand.SetActive (false);
		if (PreferenceManager.getMovementTutorial () != 1) 
		{
			swipeHand.SetActive(true);
			tutorialText.text="Swipe to move left and move toward escape point";
		}
        // Checks GameConstants.isSwipe at each frame end, and the joystick stays hidden until that
        // flag turns true.
        while (!GameConstants.isSwipe)
        {
            yield return new WaitForEndOfFrame();
        }
		swipeHand.SetActive (false);
		PreferenceManager.setMovementTutorial ();
		// After this line, later comparisons of selectedLevel against movementTutorial use 400
		// instead of the earlier value.
		GameConstants.movementTutorial = 400;
        tutorialTextObject.SetActive(false);
        joystick.Reset();
        joystick.gameObject.SetActive(true);
    }

    public void freezeJoystick()
    {
        joystick.gameObject.SetActive(false);
        joystick.Reset();
        StartCoroutine(IfSwipe());
    }
    public void UsePunchButton()
    {
        PunchBtn.SetActive(true);
        tutorialTextObject.SetActive(true);
        tutorialText.text = "Tap punch button to knock down enemy";
		punchCol.SetActive (true);
        joystick.gameObject.SetActive(false);
        joystick.Reset();
        StartCoroutine(CheckAliveCount());
        
    }

    public void UsePunchButton2()
	{
        PunchBtn.SetActive(true);
        tutorialTextObject.SetActive(true);
        tutorialText.text = "Tap punch button to knock down enemy";
		punchCol1.SetActive (false);
        joystick.gameObject.SetActive(false);
        joystick.Reset();
        StartCoroutine(checkAliveEnemies());
    }

    /// <summary>
    /// Waits until no enemies are left, then two more seconds, before storing punch completion; the
    /// joystick is not re-enabled on this path.
    /// </summary>
    IEnumerator checkAliveEnemies()
    {
        while(GameConstants.aliveCount>=1)
        {
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(2f);
		PreferenceManager.setPunchTutorial ();
		GAManager.Instance.LogProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Start, "USM", "Start", "Tutorial1End", 0);
    }

    /// <summary>
    /// Finishes as soon as aliveCount differs from 2, for example at 1 after the first enemy falls,
    /// and then gives the joystick back.
    /// </summary>
    IEnumerator CheckAliveCount()
    {
        while(GameConstants.aliveCount==2)
        {
            yield return new WaitForEndOfFrame();
        }
        joystick.gameObject.SetActive(true);
        PunchBtn.SetActive(true);
        tutorialTextObject.SetActive(false);
    }

    public void PickGun()
    {
        tutorialTextObject.SetActive(true);
        Gun.SetActive(true);
        tutorialText.text = "Pick up the gun";
		GAManager.Instance.LogProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Start, "USM", "Start", "Tutorial2Start", 0);
        StartCoroutine(GunPickUp());
    }

    /// <summary>
    /// Waits for tutorialIncremental to reach 1 and then chains into OnFireBtn, so the firing
    /// prompt appears only after the pickup.
    /// </summary>
    public IEnumerator GunPickUp()
    {
        while (GameConstants.tutorialIncremental < 1)
        {
            yield return new WaitForEndOfFrame();
        }
        tutorialText.text = "Tap fire to shoot";
        StartCoroutine(OnFireBtn());
    }
    public IEnumerator OnFireBtn()
    {
        while (GameConstants.aliveCount >= 1)
        {
            yield return new WaitForEndOfFrame();
        }
        tutorialTextObject.SetActive(false);
        firingAudio.mute = true;
        // The firing audio is muted and the one-second pause runs before the canvas is hidden and
        // the level-complete menu loads.
        yield return new WaitForSeconds(1f);
        MainCanvas.SetActive(false);
        PreferenceManager.setShootingTutorial();
        MenuManager.Instance.LoadMenu(MenuManager.MenuStates.LEVELCOMPLETE);
		hud.SetActive(false);
    }
}
