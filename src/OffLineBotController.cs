/*
 * Handles an offline bot's death: silences its voice, plays the death sound, hides its minimap
 * marker and updates the shared alive and kill counts.
 */
using UnityEngine;
using UnityEngine.UI;

public class OffLineBotController : MonoBehaviour {
    public AudioSource vocalSound;

    public AudioSource deathSound;

    public bl_MiniMapItem mapItem;
	// Use this for initialization
	void Start () {
        // Replaces any inspector value with the component on this object.
        mapItem = GetComponent<bl_MiniMapItem>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void EnemyDeath()
    {
        vocalSound.mute = true;
        deathSound.Play();
        mapItem.HideItem();
        GameConstants.aliveCount -= 1;
        GameConstants.playerKillCount += 1;

        if (GameConstants.isTutorialMode)
        {
            AchievementsManager.Instance.IncrementAchievement(AchievementInfo.AchievementType.OFFLINEKILLS, 1);
        }
    }
}
