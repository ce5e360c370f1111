using UnityEngine;

/// <summary>
/// Video ads, handed on to TapdaqManager.
/// </summary>
public class AdsManager2 : SingeltonBase<AdsManager2>
{
	public enum VIDEO_TYPE_INDEX
	{
		VIDEO_INDEX0
	}

	public void playVideoAds(GameObject caller, string tag, VIDEO_TYPE_INDEX index)
	{
		TapdaqManager.Instance.ShowVideo();
	}
}
