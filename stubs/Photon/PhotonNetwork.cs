// Stand-in for Photon PUN classic: plays the cloud in this process, with this client as the only real player.
using System;
using UnityEngine;

public enum DisconnectCause { ExceptionOnConnect }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer }

public class RoomOptions
{
	public byte MaxPlayers;
	public bool IsOpen = true;
	public bool IsVisible = true;
}

public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby();
}

public class PhotonPlayer
{
	public int ID { get; private set; }
	public bool IsLocal { get; private set; }

	internal PhotonPlayer(int id, bool isLocal)
	{
		ID = id;
		IsLocal = isLocal;
	}
}

public class Room
{
	public bool IsOpen;
	public bool IsVisible;
	public int MaxPlayers;
	internal int count = 1;

	public int PlayerCount { get { return count; } }
	public int playerCount { get { return count; } }
}

public static class PhotonNetwork
{
	public static bool connected { get { return PhotonHost.connected; } }
	public static Room room { get { return PhotonHost.room; } }
	public static bool inRoom { get { return PhotonHost.room != null; } }
	// Every room here is made by this client, so in a room it is the master.
	public static bool isMasterClient { get { return PhotonHost.room != null; } }

	/// <summary>
	/// gameVersion is ignored here; real PUN uses it to keep clients of different game versions
	/// apart.
	/// </summary>
	public static bool ConnectUsingSettings(string gameVersion)
	{
		if (PhotonHost.connectFails)
		{
			PhotonHost.Later(b => b.OnFailedToConnectToPhoton(DisconnectCause.ExceptionOnConnect));
			return true;
		}
		PhotonHost.connected = true;
		PhotonHost.Later(b => b.OnConnectedToMaster());
		return true;
	}

	// The only room in this cloud would be this client's own, so a random join finds none.
	public static bool JoinRandomRoom()
	{
		if (!connected)
		{
			return false;
		}
		PhotonHost.Later(b => b.OnPhotonRandomJoinFailed(new object[] { (short)32760, "No match found" }));
		return true;
	}

	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		if (!connected || inRoom)
		{
			return false;
		}
		RoomOptions options = roomOptions ?? new RoomOptions();
		PhotonHost.room = new Room { IsOpen = options.IsOpen, IsVisible = options.IsVisible, MaxPlayers = options.MaxPlayers };
		PhotonHost.Later(b => b.OnJoinedRoom());
		return true;
	}

	public static void Disconnect()
	{
		PhotonHost.room = null;
		if (PhotonHost.connected)
		{
			PhotonHost.connected = false;
			PhotonHost.Later(b => b.OnDisconnectedFromPhoton());
		}
	}

	/// <summary>
	/// Works here without being in a room and tells no other client; real PUN logs an error and
	/// returns null outside a room, and sends an instantiation event to the others.
	/// </summary>
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefabName), position, rotation);
		foreach (PhotonView view in go.GetComponentsInChildren<PhotonView>(true))
		{
			view.viewID = ++PhotonHost.lastViewId;
			view.owner = PhotonHost.local;
		}
		return go;
	}

	/// <summary>
	/// Has no ownership check and sends nothing to others here; real PUN lets only the owner, or
	/// the master client for a player who left, destroy a networked object.
	/// </summary>
	public static void Destroy(PhotonView targetView)
	{
		UnityEngine.Object.Destroy(targetView.gameObject);
	}
}

// The host's side of the cloud: its state, and the switches that tests and the example use.
public static class PhotonHost
{
	public static bool connectFails;
	internal static bool connected;
	internal static Room room;
	internal static int lastViewId = 1000;
	internal static int lastPlayerId = 1;
	internal static readonly PhotonPlayer local = new PhotonPlayer(1, true);

	static PhotonHost()
	{
		EngineHost.AddResetHook(() =>
		{
			connectFails = connected = false;
			room = null;
			lastViewId = 1000;
			lastPlayerId = 1;
		});
	}

	public static PhotonPlayer AddPlayer()
	{
		PhotonPlayer player = new PhotonPlayer(++lastPlayerId, false);
		room.count++;
		Call(b => b.OnPhotonPlayerConnected(player));
		return player;
	}

	public static void RemovePlayer(PhotonPlayer p)
	{
		room.count--;
		Call(b => b.OnPhotonPlayerDisconnected(p));
	}

	public static void SetOwner(PhotonView view, PhotonPlayer owner)
	{
		view.owner = owner;
	}

	internal static void Later(Action<Photon.PunBehaviour> callback)
	{
		EngineHost.OnNextFrame(() => Call(callback));
	}

	static void Call(Action<Photon.PunBehaviour> callback)
	{
		foreach (Photon.PunBehaviour b in UnityEngine.Object.FindObjectsOfType<Photon.PunBehaviour>())
		{
			callback(b);
		}
	}
}
