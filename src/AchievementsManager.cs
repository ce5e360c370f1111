using UnityEngine;

/// <summary>
/// Counts each achievement in PlayerPrefs and reports the new count through Unity's Social API.
/// </summary>
public class AchievementsManager : SingeltonBase<AchievementsManager>
{
	public void IncrementAchievement(AchievementInfo.AchievementType type, int steps)
	{
		string key = "Achievement_" + type;
		int count = PlayerPrefs.GetInt(key, 0) + steps;
		PlayerPrefs.SetInt(key, count);
		Social.ReportProgress(type.ToString(), count, success => { });
	}
}
