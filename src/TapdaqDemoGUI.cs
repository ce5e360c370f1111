/*
 * Test panel whose buttons call TapdaqManager directly: Init registers OnAdAvailable and
 * onTapdaqInitialized as callbacks, and the Request methods load cross-promotion ads. The Show
 * methods draw those ads into the matching Image fields, and interstitial, video and rewarded ads
 * are loaded and shown separately. mgr is fetched in Start, so the TapdaqManager buttons need
 * Start to have run. The last two buttons go through NORRELIATapdaqHandler instead.
 */
using UnityEngine;

using UnityEngine.UI;
using Tapdaq;

public class TapdaqDemoGUI : MonoBehaviour
{
	public Image overallImg;
	public Image categoryImg;
	public Image overallImgLarge;
	public Image categoryImgLarge;

	public Text rewardtxt;

	private TapdaqManager mgr = null;

	/// <summary>
	/// Level number sent by LoadAd; each call passes the current value and then increments it, so
	/// successive calls send 1, 2, 3 and so on.
	/// </summary>
	private int levelNo = 1;

	void Start()
	{
		mgr = TapdaqManager.Instance;
	}

	public void OnAdAvailable(AdTypes type, AdSizes AdSize)
	{
		Debug.Log("Demo: Ad Is Available. [Type: "+type.ToString() + ", Size: " + AdSize);

		// Both cases break at once, so availability is only logged.
		switch (type)
		{
		case AdTypes.Rewarded:
			break;
		case AdTypes.CPCategory:
			break;
		}
	}



	public void onTapdaqInitialized()
	{
	}

	public void Init()
	{
		Debug.Log ("Demo: Init");

		mgr.InitTapdaq (OnAdAvailable, onTapdaqInitialized);
	}



	public void RequestoverAll()
	{
		mgr.LoadCrossPromotion (AdTypes.CPOverAll,AdSizes.Small);
	}
	public void RequestoverAllLarge()
	{
		mgr.LoadCrossPromotion (AdTypes.CPOverAll,AdSizes.Large);
	}


	

	public void RequestCategory()
	{
		mgr.LoadCrossPromotion (AdTypes.CPCategory,AdSizes.Small);
	}
	public void RequestCategoryLarge()
	{
		mgr.LoadCrossPromotion (AdTypes.CPCategory,AdSizes.Large);
	}

	public void ShowOverAll()
	{
		// Each Show method pairs with the Request of the same type and size, e.g. ShowOverAllLarge
		// with RequestoverAllLarge.
		mgr.ShowCrosspromotionAd (overallImg, AdTypes.CPOverAll,AdSizes.Small);
	}
	public void ShowOverAllLarge()
	{
		mgr.ShowCrosspromotionAd(overallImgLarge, AdTypes.CPOverAll,AdSizes.Large);
	}

	public void ShowCategory()
	{
		mgr.ShowCrosspromotionAd (categoryImg, AdTypes.CPCategory,AdSizes.Small);
	}
	public void ShowCategoryLarge()
	{
		mgr.ShowCrosspromotionAd (categoryImgLarge, AdTypes.CPCategory,AdSizes.Large);
	}

	public void ClickOverAll()
	{
		mgr.CrosspromotionAction ("GetItNow", AdTypes.CPOverAll);
	}

	public void ClickCategory()
	{
		mgr.CrosspromotionAction ("GetItNow", AdTypes.CPCategory);
	}




	public void LoadInterstitial()
	{
		mgr.LoadAd (AdTypes.Interstitial);
	}

	public void ShowInterstitial()
	{
		mgr.ShowInterstitial();
	}

	public void LoadVideo()
	{
		mgr.LoadAd (AdTypes.Video);
	}

	public void ShowVideo()
	{
		mgr.ShowVideo ();
	}

	public void LoadRewardedVideo()
	{
		mgr.LoadAd (AdTypes.Rewarded);
	}

	public void ShowRewardedVideo()
	{
		// RewardUser runs as the reward callback and writes the reward amount into rewardtxt.
		mgr.ShowRewardedVideo (RewardUser);
	}

	public void RewardUser(Tapdaq.TDVideoReward videoReward)
	{
		rewardtxt.text = "Reward:=="+videoReward.RewardAmount;
	}


	public void isRewardedAdready()
	{
		Debug.Log ("Demo: isRewardedAdReady" + mgr.IsRewardedAdReady ());
	}

	void OnGUI()
	{
	}

	public void LoadAd()
	{
		NORRELIATapdaqHandler.Instance.LoadAd (levelNo++);
	}

	public void ShowAd()
	{
		NORRELIATapdaqHandler.Instance.ShowAd ();
	}
}
