// Stand-in for the GameAnalytics SDK: each event is written to the log.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

	public static class GameAnalytics
	{
		public static void NewDesignEvent(string eventName)
		{
			Debug.Log("GameAnalytics design event: " + eventName);
		}

		public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
		{
			Debug.Log(string.Format("GameAnalytics progression event: {0} {1}:{2}:{3} score {4}", status, progression01, progression02, progression03, score));
		}
	}
}
