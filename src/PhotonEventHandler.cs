using System;
using UnityEngine;

/// <summary>
/// Where PhotonConnectionManager reports the matchmaking states (CentralVariables.CallBacks).
/// </summary>
public static class PhotonEventHandler
{
	public static Action<string> myCallback;
}
