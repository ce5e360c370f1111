/*
 * Level menu: Start unlocks buttons 1 through the stored number of levels played and highlights
 * the next one. It reveals the endless entry after 10 levels and makes the canvas match screen
 * height.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectionController : MonoBehaviour
{
	public GameObject[] lockBtn;
	public GameObject[] lvlNum;

	public GameObject LoadingImage;
	public Sprite selectedSprit;

	public GameObject infinityLockBtn;

	public GameObject InfinityTest;

	void Start()
	{
		int playedLevels = PreferenceManager.getLevelsPlayed();

		// Starts at 1, so button 0 keeps its scene state; lockBtn and lvlNum need more than
		// playedLevels entries.
		for (int i = 1; i <= playedLevels; i++)
		{
			lockBtn[i].SetActive(false);
			lvlNum[i].SetActive(true);
		}

		// Example: with 3 played, buttons 1 to 3 unlock and index 3 gets the selected sprite.
		lockBtn[playedLevels].GetComponentInParent<Image>().sprite = selectedSprit;

		if(PreferenceManager.getLevelsPlayed() >=10)
		{
			infinityLockBtn.SetActive (false);
			InfinityTest.SetActive (true);
		}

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

	void Update()
	{
	}

	public void SelectedLvl(int lvl)
	{
		// Level n is playable once button n - 1 is unlocked, e.g. level 4 checks lockBtn[3].
		if (lockBtn[lvl - 1].activeSelf)
		{
			return;
		}
		GameConstants.selectedLevel = lvl;
		SceneManager.LoadScene("TutorialMode");

		LoadingImage.SetActive(true);
	}

	public void OnInfinite()
	{
		// The endless entry continues from the first level not yet played.
		GameConstants.selectedLevel = PreferenceManager.getLevelsPlayed() + 1;
		FindObjectOfType<TutorialScript>().LeaderBoard.SetActive(false);
		MenuManager.Instance.LoadMenu(MenuManager.MenuStates.LOADING);
	}

	public void OnBack()
	{
		MenuManager.Instance.OnBack();
	}
}
