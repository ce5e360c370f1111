// Stand-in for Photon PUN classic's views, RPCs and serialization streams.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}

	public class PunBehaviour : MonoBehaviour
	{
		public virtual void OnConnectedToMaster() { }
		public virtual void OnPhotonRandomJoinFailed(object[] codeAndMsg) { }
		public virtual void OnJoinedRoom() { }
		public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }
		public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) { }
		public virtual void OnFailedToConnectToPhoton(DisconnectCause cause) { }
		public virtual void OnDisconnectedFromPhoton() { }
	}
}

public class PunRPC : Attribute
{
}

public class PhotonView : Photon.MonoBehaviour
{
	public int viewID;

	// A view placed in a scene has no owner: it belongs to this client, as the master.
	public PhotonPlayer owner { get; internal set; }
	public bool isMine { get { return owner == null || owner.IsLocal; } }

	// Runs the [PunRPC] method on this object's scripts at once; there is no other client to reach.
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered || target == PhotonTargets.MasterClient && !PhotonNetwork.isMasterClient)
		{
			return;
		}
		foreach (UnityEngine.MonoBehaviour script in GetComponents<UnityEngine.MonoBehaviour>())
		{
			MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && method.IsDefined(typeof(PunRPC), true))
			{
				method.Invoke(script, parameters);
			}
		}
	}
}

public struct PhotonMessageInfo
{
}

public interface IPunObservable
{
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}

// One ordered list: a writing stream collects what a view sends, a reading stream hands it back in order.
public class PhotonStream
{
	readonly List<object> data;
	int next;

	public bool isWriting { get; private set; }

	public PhotonStream(bool write, object[] incomingData)
	{
		isWriting = write;
		data = new List<object>(incomingData ?? new object[0]);
	}

	public void SendNext(object obj)
	{
		data.Add(obj);
	}

	public object ReceiveNext()
	{
		return data[next++];
	}

	public object[] ToArray()
	{
		return data.ToArray();
	}
}
