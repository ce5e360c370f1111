using System;
using System.Collections.Generic;
using Tapdaq;
using UnityEngine;
using UnityEngine.UI;

public enum AdTypes
{
	Interstitial,
	Video,
	Rewarded,
	CPOverAll,
	CPCategory
}

public enum AdSizes
{
	Small,
	Large
}

/// <summary>
/// The game's ads over the Tapdaq network: full-screen ads, rewarded video and cross-promotion.
/// Every load that succeeds is reported through the onAdAvailable given to InitTapdaq.
/// </summary>
public class TapdaqManager : SingeltonBase<TapdaqManager>
{
	private Action<AdTypes, AdSizes> onAdAvailable;
	private Dictionary<string, TDCreative> creatives = new Dictionary<string, TDCreative>();
	private Dictionary<AdTypes, string> promotedUrls = new Dictionary<AdTypes, string>();

	public void InitTapdaq(Action<AdTypes, AdSizes> onAdAvailable, Action onInitialized)
	{
		this.onAdAvailable = onAdAvailable;
		AdManager.Init(onInitialized);
	}

	// Full-screen ads are reported as Large.
	public void LoadAd(AdTypes type)
	{
		AdManager.Load(type.ToString(), () => AdAvailable(type, AdSizes.Large));
	}

	public bool IsRewardedAdReady()
	{
		return AdManager.IsReady(AdTypes.Rewarded.ToString());
	}

	public void ShowRewardedVideo(Action<TDVideoReward> onReward)
	{
		if (IsRewardedAdReady())
		{
			AdManager.ShowRewardVideo(onReward);
		}
		else
		{
			LoadAd(AdTypes.Rewarded);
		}
	}

	public void ShowInterstitial()
	{
		Show(AdTypes.Interstitial);
	}

	public void ShowVideo()
	{
		Show(AdTypes.Video);
	}

	public void LoadCrossPromotion(AdTypes type, AdSizes size)
	{
		creatives[type + ":" + size] = AdManager.LoadCrossPromotion(type.ToString(), size.ToString());
		AdAvailable(type, size);
	}

	// Draws the creative loaded for this type and size, if any, and remembers its link.
	public void ShowCrosspromotionAd(Image image, AdTypes type, AdSizes size)
	{
		TDCreative creative;
		if (creatives.TryGetValue(type + ":" + size, out creative))
		{
			Texture2D texture = creative.texture;
			image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			promotedUrls[type] = creative.url;
		}
	}

	public void CrosspromotionAction(string action, AdTypes type)
	{
		string url;
		if (promotedUrls.TryGetValue(type, out url))
		{
			Application.OpenURL(url);
		}
	}

	// A show with nothing loaded loads one for next time.
	private void Show(AdTypes type)
	{
		if (AdManager.Show(type.ToString()) == false)
		{
			LoadAd(type);
		}
	}

	private void AdAvailable(AdTypes type, AdSizes size)
	{
		if (onAdAvailable != null)
		{
			onAdAvailable(type, size);
		}
	}
}
