using UnityEngine;

public static class ServerConstants
{
	// This device's id, sent with every request.
	public static string IMEI_VALUE
	{
		get { return SystemInfo.deviceUniqueIdentifier; }
	}
}
