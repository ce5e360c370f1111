/*
 * Passes each call unchanged to the static GameAnalytics calls; reaching it through Instance makes
 * a GameObject for it when the scene has none.
 */
using GameAnalyticsSDK;

/// <summary>
/// Hands the game's analytics events to GameAnalytics.
/// </summary>
public class GAManager : SingeltonBase<GAManager>
{
	public void LogDesignEvent(string eventName)
	{
		GameAnalytics.NewDesignEvent(eventName);
	}

	public void LogProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score = 0)
	{
		GameAnalytics.NewProgressionEvent(status, progression01, progression02, progression03, score);
	}
}
