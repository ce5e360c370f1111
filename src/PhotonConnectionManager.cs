/// <summary>
/// Connects to Photon and joins a random room, making one when none is open. Each step is
/// reported through PhotonEventHandler.myCallback with a CentralVariables.CallBacks state.
/// </summary>
public class PhotonConnectionManager : Photon.PunBehaviour
{
	/// <summary>
	/// Set in Awake, so it is null until a manager has woken, and a later one replaces it.
	/// </summary>
	public static PhotonConnectionManager instance;

	/// <summary>
	/// Passed to ConnectUsingSettings, so only clients using the same version string are matched
	/// together.
	/// </summary>
	private const string gameVersion = "1.0";

	private void Awake()
	{
		instance = this;
	}

	public void Connect()
	{
		Report(CentralVariables.CallBacks.Connecting);
		PhotonNetwork.ConnectUsingSettings(gameVersion);
	}

	public void DisableConnection()
	{
		// Disconnected is reported straight after the request, without waiting for the disconnect
		// to finish.
		PhotonNetwork.Disconnect();
		Report(CentralVariables.CallBacks.Disconnected);
	}

	/// <summary>
	/// When no room is open, the join fails into OnPhotonRandomJoinFailed, which makes a room;
	/// creating it also joins it, so OnJoinedRoom follows either way.
	/// </summary>
	public override void OnConnectedToMaster()
	{
		Report(CentralVariables.CallBacks.WaitingForRoom);
		PhotonNetwork.JoinRandomRoom();
	}

	public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
	{
		// A null name lets the server choose one, and the room is capped at
		// GameConstants.maxPlayersInRoom players.
		PhotonNetwork.CreateRoom(null, new RoomOptions { MaxPlayers = (byte)GameConstants.maxPlayersInRoom }, TypedLobby.Default);
	}

	public override void OnJoinedRoom()
	{
		Report(CentralVariables.CallBacks.RoomJoined);
	}

	public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
	{
		Report(CentralVariables.CallBacks.OpponentFound);
	}

	public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
	{
		Report(CentralVariables.CallBacks.OpponentDisconneted);
	}

	public override void OnFailedToConnectToPhoton(DisconnectCause cause)
	{
		Report(CentralVariables.CallBacks.NetworkIssue);
	}

	/// <summary>
	/// Reporting does nothing while no callback is set.
	/// </summary>
	private static void Report(string state)
	{
		if (PhotonEventHandler.myCallback != null)
		{
			PhotonEventHandler.myCallback(state);
		}
	}
}
