using UnityEngine;

public class RateUsController : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void OnYes()
	{
		Application.OpenURL("market://details?id=" + Application.identifier);
		MenuManager.Instance.OnBack();
	}

	public void OnMayBe()
	{
		MenuManager.Instance.OnBack();
	}

	/// <summary>
	/// Behaves like OnMayBe; no preference is saved.
	/// </summary>
	public void OnDontShow()
	{
		MenuManager.Instance.OnBack();
	}
}
