/*
 * Reacts when the player or a checkpoint enters this trigger. A player entry advances the tutorial
 * for the selected level through TutorialScript. A checkpoint entry ends the level with menu,
 * achievement and analytics calls.
 */
using UnityEngine;

public class TutorialCollider : MonoBehaviour {
	public GameObject hud;
	private bool gunTutorialStarted;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag.Equals("Player"))
        {
			if (GameConstants.selectedLevel == 1)
            {
                FindObjectOfType<TutorialScript>().freezeJoystick();
				PreferenceManager.setIsPlayerSwipe ();
            }
			if (GameConstants.selectedLevel == GameConstants.punchTutorial)
			{
				// The punch step chosen depends on how many enemies are still alive: two left
				// starts the first punch prompt, and one left starts the second.
				if (GameConstants.aliveCount == 2) {
					FindObjectOfType<TutorialScript> ().UsePunchButton ();
				}
				if (GameConstants.aliveCount == 1) {
					FindObjectOfType<TutorialScript> ().UsePunchButton2 ();
				}
			}
			// The gun tutorial starts at the first entry only.
			if (GameConstants.selectedLevel == GameConstants.firingTutorial && !gunTutorialStarted)
			{
				gunTutorialStarted = true;
				FindObjectOfType<TutorialScript> ().PickGun ();
			}
        }
		if (col.gameObject.tag.Equals("Checkpoint"))
		{
			// Deactivating the checkpoint first stops it from firing a second level completion.
			// The event name embeds the level number, so level 3 logs Mission3Success.
			col.gameObject.SetActive (false);
			FindObjectOfType<TutorialScript> ().joystick.gameObject.SetActive (false);
			MenuManager.Instance.LoadMenu (MenuManager.MenuStates.LEVELCOMPLETE);
			AchievementsManager.Instance.IncrementAchievement (AchievementInfo.AchievementType.LEVELS, 1);
			GAManager.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "USM", "Missions", string.Format("Mission{0}Success",GameConstants.selectedLevel), 0);
			hud.SetActive (false);
		}

		
	}
}
