/*
 * Mode menu: shows the gem and coin counters and, once online mode has been enabled, the online
 * button. Online play costs 100 gems and loads the Photon scene, while offline play opens level
 * selection in tutorial mode. Both Awake and Start set the canvas to match screen height.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ModeSelectionController : MonoBehaviour
{
	public GameObject onlineBtn;
	public TransitionScale scale;

	public GameObject GemsScreen;
	public Text gemsCount;
	public Text CoinsCount;

	void Start()
	{
		if (PreferenceManager.getIsOnlineMode() == 1)
		{
			onlineBtn.SetActive(true);
			// After more than five levels the TransitionScale on the button is switched off,
			// stopping its effect.
			if (PreferenceManager.getLevelsPlayed() > 5)
			{
				ScaleBtn();
			}
		}

		gemsCount.text = PreferenceManager.getGems().ToString();
		CoinsCount.text = PlayerPrefs.GetInt("TotalCoins", 0).ToString();

		GAManager.Instance.LogDesignEvent("ModeSelection:Start");

		//fit to ipad4+ resolution
		Canvas canvas = FindObjectOfType<Canvas> ();
		Debug.Log ("dev2-------------:" + canvas);
		if (canvas) 
		{
			CanvasScaler canvasScaler = canvas.transform.GetComponent<CanvasScaler> ();
			Debug.Log ("dev2-------------:" + canvasScaler);
			if (canvasScaler) {
				canvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
				canvasScaler.matchWidthOrHeight = 1;
			}
		}
	}

	private void Update()
	{
	}

	public void OnPlay()
	{
		// The video ad is requested before the gem check, so it plays whether or not the player
		// can pay.
		AdsManager2.Instance.playVideoAds (this.gameObject, "", AdsManager2.VIDEO_TYPE_INDEX.VIDEO_INDEX0);

		// Example: 250 gems become 150 and the Photon scene loads; with 80 gems nothing is spent
		// and the gems screen slides in.
		if (PreferenceManager.getGems() >= 100)
		{
			PreferenceManager.setGems(PreferenceManager.getGems() - 100);
			GAManager.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start,
				"USM",
				"Start",
				"ModeSelectionOnline",
				0);
			GAManager.Instance.LogDesignEvent("ModeSelection:Online");
			SceneManager.LoadScene("Photon");

		} else
		{
			GemsScreen.SetActive(true);
			// Slides the gems screen to local y 0 over one second.
			LeanTween.moveLocalY(GemsScreen, 0, 1f);

		}
	}

	public void OnPlayOffline()
	{
		MenuManager.Instance.LoadMenu(MenuManager.MenuStates.LEVELSELECTION);
		GameConstants.isTutorialMode = true;
		GAManager.Instance.LogDesignEvent("ModeSelection:Offline");
	}

	public void ScaleBtn()
	{
		scale.enabled = false;
	}

	public void OnBack()
	{
		MenuManager.Instance.OnBack();
	}

	public void Awake()
	{
		Canvas canvas = FindObjectOfType<Canvas> ();
		Debug.Log ("dev2-------------:" + canvas);
		if (canvas) 
		{
			// A match value of 1 scales the canvas by screen height alone.
			CanvasScaler canvasScaler = canvas.transform.GetComponent<CanvasScaler> ();
			Debug.Log ("dev2-------------:" + canvasScaler);
			if (canvasScaler) {
				canvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
				canvasScaler.matchWidthOrHeight = 1;
			}
		}
	}
}
