// Stand-in for the Tapdaq ad network: loads succeed at once and each show uses up the loaded ad.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tapdaq
{
	public class TDVideoReward
	{
		public int RewardAmount;
	}

	public class TDCreative
	{
		public Texture2D texture;
		public string url;
	}

	public static class AdManager
	{
		static readonly HashSet<string> loaded = new HashSet<string>();

		static AdManager()
		{
			EngineHost.AddResetHook(loaded.Clear);
		}

		public static void Init(Action onInitialized)
		{
			onInitialized?.Invoke();
		}

		public static void Load(string adType, Action onLoaded)
		{
			loaded.Add(adType);
			onLoaded?.Invoke();
		}

		public static bool IsReady(string adType)
		{
			return loaded.Contains(adType);
		}

		public static bool Show(string adType)
		{
			Debug.Log("Tapdaq ad " + adType + (loaded.Contains(adType) ? " shown" : " not loaded"));
			return loaded.Remove(adType);
		}

		public static void ShowRewardVideo(Action<TDVideoReward> onReward)
		{
			if (Show("Rewarded"))
			{
				onReward(new TDVideoReward { RewardAmount = 1 });
			}
		}

		// The creative's art is a blank placeholder; its link is the game's store page.
		public static TDCreative LoadCrossPromotion(string adType, string size)
		{
			return new TDCreative { texture = new Texture2D(1, 1), url = "market://details?id=" + Application.identifier };
		}
	}
}
