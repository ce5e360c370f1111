/*
 * Shows an error message on a TextMesh and keeps retry and cancel callbacks. The button handlers
 * run the stored callback and then swap both callbacks back to no-op actions, so a later press
 * does not re-run the old one.
 */
using System;
using UnityEngine;

public class ErrorScreenHandler : MonoBehaviour
{

    [SerializeField]
	private TextMesh errorTxt;
	private System.Action retryCall = new Action(() => { });
	private System.Action cancelCall = new Action(() => { });

	public void ShowErrorScreen(string message, Action retryFunction)
	{
		errorTxt.text = message;
		retryCall = retryFunction;
	}

	/// <summary>
	/// The two-argument overload above leaves cancelCall as it was, so a cancel callback from an
	/// earlier call can still run after it; this overload replaces both.
	/// </summary>
	public void ShowErrorScreen(string message, Action retryFunction,Action cancelFunction )
	{
		errorTxt.text = message;
		retryCall = retryFunction;
		cancelCall = cancelFunction;
	}
	/// <summary>
	/// Only the callbacks are reset here; the message text stays as it was.
	/// </summary>
	public void HideErrorScreen()
	{
		retryCall = new Action(() => { });
		cancelCall = new Action(() => { });
	}

    void ErrorRetryPressed()
    {
        retryCall();
        HideErrorScreen();
    }

    public void CancelButtonPressed()
    {
        if (cancelCall != null)
        {
            cancelCall();
        }
        HideErrorScreen();
    }
}
