// Stand-in for Photon PUN 1.x (PhotonNetwork, PhotonView, Photon.MonoBehaviour, PunRPC, PhotonTargets,
// PhotonPlayer, Room/RoomInfo, PeerState, ExitGames.Client.Photon.Hashtable): called members only.
// Offline, in one process: no game server is rebuilt. This player (the only one) is master of the
// local room it creates; networked objects are made through Resources and get a
// view id; an RPC calls the [PunRPC] method by name on its view's object when the targets include
// this player. Connecting, joining the lobby and creating, joining or leaving a room happen at once
// and call back by message (OnConnectedToMaster, OnJoinedLobby, OnCreatedRoom, OnJoinedRoom,
// OnLeftRoom, OnDisconnectedFromPhoton, OnConnectionFail) on every live object, as PUN does.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace ExitGames.Client.Photon
{
	/// <summary>Photon's hashtable: a dictionary whose indexer reads null for a missing key.</summary>
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key]
		{
			get { object value; return TryGetValue(key, out value) ? value : null; }
			set { base[key] = value; }
		}
	}
}

namespace Photon
{
	/// <summary>A behaviour on a networked object, with its PhotonView.</summary>
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

public enum PeerState { Disconnected, Disconnecting, ConnectingToMasterserver, JoinedLobby, Joined }

public enum DisconnectCause { DisconnectByClientTimeout }

public enum PhotonTargets { All, MasterClient }

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public class PhotonPlayer
{
	public readonly int ID;
	public readonly bool isLocal;

	public PhotonPlayer(bool isLocal, int id)
	{
		this.isLocal = isLocal;
		ID = id;
	}
}

public class RoomInfo
{
	protected string mName;
	protected Hashtable mCustomProperties = new Hashtable();

	public string name { get { return mName; } }

	public Hashtable customProperties { get { return mCustomProperties; } }
}

public class Room : RoomInfo
{
	public Room(string name) { mName = name; }

	public bool open { get; set; } = true;

	public bool visible { get; set; } = true;

	/// <summary>
	/// Merges the properties in (a null value removes its key). With expectedProperties, nothing is
	/// set unless every expected key holds its expected value now.
	/// </summary>
	public void SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedProperties = null, bool webForward = false)
	{
		if (propertiesToSet == null) return;
		if (expectedProperties != null)
			foreach (KeyValuePair<object, object> e in expectedProperties)
				if (!Equals(mCustomProperties[e.Key], e.Value)) return;
		foreach (KeyValuePair<object, object> p in propertiesToSet)
		{
			if (p.Value == null) mCustomProperties.Remove(p.Key);
			else mCustomProperties[p.Key] = p.Value;
		}
	}
}

public class PhotonView : UnityEngine.MonoBehaviour
{
	/// <summary>Owner's player id; 0 for a scene object, which the master client controls.</summary>
	public int ownerId;
	public int viewID;

	public bool isMine
	{
		get { return ownerId == PhotonNetwork.player.ID || (ownerId == 0 && PhotonNetwork.isMasterClient); }
	}

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		if (target == PhotonTargets.All || PhotonNetwork.isMasterClient) ExecuteRpc(methodName, parameters);
	}

	public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
	{
		if (targetPlayer != null && targetPlayer.isLocal) ExecuteRpc(methodName, parameters);
	}

	/// <summary>Calls the [PunRPC] method of that name, with fitting parameters, on each behaviour of the object.</summary>
	void ExecuteRpc(string methodName, object[] parameters)
	{
		parameters = parameters ?? new object[0];
		bool found = false;
		foreach (UnityEngine.MonoBehaviour mb in gameObject.GetComponents<UnityEngine.MonoBehaviour>())
		{
			MethodInfo m = FindRpc(mb.GetType(), methodName, parameters);
			if (m == null) continue;
			m.Invoke(mb, parameters);
			found = true;
		}
		if (!found)
			Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [PunRPC] attribute that takes " + parameters.Length + " parameter(s).");
	}

	static MethodInfo FindRpc(Type type, string methodName, object[] parameters)
	{
		for (; type != null && type != typeof(UnityEngine.MonoBehaviour); type = type.BaseType)
			foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (m.Name == methodName && m.IsDefined(typeof(PunRPC), false) && Fits(m.GetParameters(), parameters))
					return m;
		return null;
	}

	static bool Fits(ParameterInfo[] formal, object[] actual)
	{
		if (formal.Length != actual.Length) return false;
		for (int i = 0; i < formal.Length; i++)
			if (actual[i] == null ? formal[i].ParameterType.IsValueType : !formal[i].ParameterType.IsInstanceOfType(actual[i]))
				return false;
		return true;
	}
}

public static class PhotonNetwork
{
	static int lastViewId;

	/// <summary>This player: the only one, and master of the local room.</summary>
	public static readonly PhotonPlayer player = new PhotonPlayer(true, 1);

	public static PeerState connectionStateDetailed { get; private set; } = PeerState.Disconnected;

	/// <summary>Connected to the server and in the lobby or a room, so calls may be sent.</summary>
	public static bool connectedAndReady
	{
		get { return connectionStateDetailed == PeerState.JoinedLobby || connectionStateDetailed == PeerState.Joined; }
	}

	public static bool inRoom { get { return room != null; } }

	/// <summary>The room this player is in; null outside a room.</summary>
	public static Room room { get; private set; }

	public static bool isMasterClient { get { return true; } }

	/// <summary>Whether incoming network messages are dispatched; offline, none arrive.</summary>
	public static bool isMessageQueueRunning { get; set; } = true;

	/// <summary>Connects at once to the (local) master server and joins its lobby.</summary>
	public static bool ConnectUsingSettings(string gameVersion)
	{
		if (connectionStateDetailed != PeerState.Disconnected) return false;
		connectionStateDetailed = PeerState.ConnectingToMasterserver;
		SendMonoMessage("OnConnectedToMaster");
		connectionStateDetailed = PeerState.JoinedLobby;
		SendMonoMessage("OnJoinedLobby");
		return true;
	}

	/// <summary>Makes a local room with this player as master, and joins it.</summary>
	public static bool CreateRoom(string roomName)
	{
		if (connectionStateDetailed != PeerState.JoinedLobby) return false;
		room = new Room(string.IsNullOrEmpty(roomName) ? Guid.NewGuid().ToString("N") : roomName);
		connectionStateDetailed = PeerState.Joined;
		SendMonoMessage("OnCreatedRoom");
		SendMonoMessage("OnJoinedRoom");
		return true;
	}

	/// <summary>Leaves the room and goes back to the lobby.</summary>
	public static bool LeaveRoom()
	{
		if (room == null) return false;
		room = null;
		connectionStateDetailed = PeerState.JoinedLobby;
		SendMonoMessage("OnLeftRoom");
		SendMonoMessage("OnJoinedLobby");
		return true;
	}

	/// <summary>Closes the connection on purpose; a room is left without OnLeftRoom.</summary>
	public static void Disconnect()
	{
		if (connectionStateDetailed == PeerState.Disconnected) return;
		room = null;
		connectionStateDetailed = PeerState.Disconnected;
		SendMonoMessage("OnDisconnectedFromPhoton");
	}

	/// <summary>Not PUN's: the connection drops (a client timeout), giving OnConnectionFail, then OnDisconnectedFromPhoton.</summary>
	public static void LoseConnection()
	{
		if (connectionStateDetailed == PeerState.Disconnected) return;
		room = null;
		connectionStateDetailed = PeerState.Disconnected;
		SendMonoMessage("OnConnectionFail", DisconnectCause.DisconnectByClientTimeout);
		SendMonoMessage("OnDisconnectedFromPhoton");
	}

	/// <summary>Calls the method by name on every live object that has it.</summary>
	static void SendMonoMessage(string methodName, object value = null)
	{
		foreach (GameObject go in UnityHost.Objects)
			if (go) go.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Makes the prefab at Resources path prefabName, owned by this player.</summary>
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		return Spawn(prefabName, position, rotation, player.ID);
	}

	/// <summary>Makes the prefab as an object of the room (master client only).</summary>
	public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
	{
		return isMasterClient ? Spawn(prefabName, position, rotation, 0) : null;
	}

	static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, int ownerId)
	{
		GameObject prefab = Resources.Load(prefabName) as GameObject;
		if (prefab == null)
		{
			Debug.LogError("PhotonNetwork.Instantiate can't find the prefab \"" + prefabName + "\" in Resources.");
			return null;
		}
		// A networked prefab carries a PhotonView; one is added where the prefab lacks it.
		if (prefab.GetComponent<PhotonView>() == null) prefab.AddComponent<PhotonView>();
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
		PhotonView view = go.GetComponent<PhotonView>();
		view.ownerId = ownerId;
		view.viewID = ++lastViewId + ownerId * 1000;
		return go;
	}

	/// <summary>Destroys a networked object that this client controls.</summary>
	public static void Destroy(GameObject targetGo)
	{
		PhotonView view = targetGo.GetComponent<PhotonView>();
		if (view != null && !view.isMine)
		{
			Debug.LogError("PhotonNetwork.Destroy of " + targetGo.name + " is not allowed: it is not this client's.");
			return;
		}
		UnityEngine.Object.Destroy(targetGo);
	}
}
