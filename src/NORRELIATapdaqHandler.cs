/// <summary>
/// The game's interstitial calls at the menu and the level end, handed on to TapdaqManager.
/// </summary>
public class NORRELIATapdaqHandler : SingeltonBase<NORRELIATapdaqHandler>
{
	public void RequestLevelEndAd(int battleCount)
	{
		TapdaqManager.Instance.LoadAd(AdTypes.Interstitial);
	}

	public void ShowLevelEndAd()
	{
		TapdaqManager.Instance.ShowInterstitial();
	}

	public void LoadAd(int levelNo)
	{
		TapdaqManager.Instance.LoadAd(AdTypes.Interstitial);
	}

	public void ShowAd()
	{
		TapdaqManager.Instance.ShowInterstitial();
	}

	// Leaving the menu: gets an interstitial ready for the end of the coming level.
	public void CloseMenuAd()
	{
		TapdaqManager.Instance.LoadAd(AdTypes.Interstitial);
	}
}
