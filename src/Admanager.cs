/// <summary>
/// Level-end interstitial, handed on to TapdaqManager.
/// </summary>
public class Admanager : SingeltonBase<Admanager>
{
	public void loadAd()
	{
		TapdaqManager.Instance.LoadAd(AdTypes.Interstitial);
	}

	public void showAd()
	{
		TapdaqManager.Instance.ShowInterstitial();
	}
}
