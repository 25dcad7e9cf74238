// Stand-in for Photon PUN, which no registry serves: its client, and PhotonServer, a plain
// in-process stand-in for its server through which the host plays the other players. No network.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Photon {
	public class PunBehaviour : UnityEngine.MonoBehaviour {
		public PhotonView photonView => GetComponent<PhotonView>();
		public virtual void OnPhotonPlayerConnected (PhotonPlayer newPlayer) { }
		public virtual void OnPhotonPlayerDisconnected (PhotonPlayer otherPlayer) { }
		public virtual void OnDisconnectedFromPhoton () { }
		public virtual void OnPhotonRandomJoinFailed (object[] codeAndMsg) { }
	}
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public enum PhotonTargets { All, AllBufferedViaServer }

public class PhotonPlayer {
	public int ID;
}

public class PhotonMessageInfo {
	public PhotonPlayer sender;
}

public class PhotonStream { }

public class RaiseEventOptions {
	public static RaiseEventOptions Default => new RaiseEventOptions();
	public ReceiverGroup Receivers = ReceiverGroup.Others;
}

public class Room {
	public bool open = true, visible = true;
	internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	internal int masterId, lastId;
}

public static class SceneManagerHelper {
	public static string ActiveSceneName => SceneManager.GetActiveScene().name;
}

public class PhotonView : Component {
	public int viewID, ownerId;
	public bool isMine => ownerId == PhotonNetwork.player.ID;

	// Every target runs the call in this process, the only client here.
	public void RPC (string methodName, PhotonTargets target, params object[] parameters) {
		foreach (UnityEngine.MonoBehaviour b in gameObject.components.OfType<UnityEngine.MonoBehaviour>().ToList()) {
			MethodInfo m = PlayerLoop.Method(b, methodName);
			if (m?.IsDefined(typeof(PunRPC)) != true) continue;
			List<object> args = (parameters ?? new object[0]).ToList();
			if (m.GetParameters().LastOrDefault()?.ParameterType == typeof(PhotonMessageInfo)) args.Add(new PhotonMessageInfo { sender = PhotonNetwork.player });
			if (PlayerLoop.Call(b, m, args.ToArray()) is IEnumerator routine) b.StartCoroutine(routine);
		}
	}
}

public delegate void EventCallback (byte eventCode, object content, int senderId);

public static class PhotonNetwork {
	internal static bool connected;
	internal static readonly List<GameObject> instantiated = new List<GameObject>();
	static int lastViewId;
	public static Room room;
	public static PhotonPlayer player = new PhotonPlayer { ID = -1 };
	public static bool automaticallySyncScene;
	public static IPunPrefabPool PrefabPool;
	public static EventCallback OnEventCall;

	public static bool inRoom => room != null;
	public static bool isMasterClient => inRoom && room.masterId == player.ID;
	public static PhotonPlayer[] playerList => inRoom ? room.players.ToArray() : new PhotonPlayer[0];

	/// <summary>
	/// Connects at once and sends no connection callback, unlike PUN, which connects asynchronously
	/// and reports through callbacks; the game version is ignored here.
	/// </summary>
	public static bool ConnectUsingSettings (string gameVersion) => connected = PhotonServer.online;

	/// <summary>
	/// A room found here is joined at once and no OnJoinedRoom callback follows, unlike PUN, which
	/// joins asynchronously and then calls it.
	/// </summary>
	public static bool JoinRandomRoom () {
		if (!connected) return false;
		Room open = PhotonServer.rooms.Find(r => r.open && r.visible);
		if (open == null) Callback(b => b.OnPhotonRandomJoinFailed(new object[] { "no open room" }));
		else Enter(open);
		return true;
	}

	/// <summary>
	/// Creates the room at once, with no name and no OnCreatedRoom or OnJoinedRoom callback, unlike
	/// PUN, where the server names a room asked for with null and the callbacks follow.
	/// </summary>
	public static bool CreateRoom (string roomName) {
		if (!connected || inRoom) return false;
		Room created = new Room();
		PhotonServer.rooms.Add(created);
		Enter(created);
		created.masterId = player.ID;
		return true;
	}

	static void Enter (Room r) {
		player = new PhotonPlayer { ID = ++r.lastId };
		r.players.Add(player);
		room = r;
	}

	public static bool LeaveRoom () {
		foreach (GameObject g in instantiated) PrefabPool.Destroy(g);
		instantiated.Clear();
		PhotonServer.Drop();
		return true;
	}

	/// <summary>
	/// Loads only on this client; automaticallySyncScene is never read, unlike PUN, where the other
	/// clients in the room follow the master client's load when it is set.
	/// </summary>
	public static void LoadLevel (int levelNumber) { SceneManager.LoadScene(levelNumber); }

	/// <summary>
	/// sendReliable is ignored in this stub.
	/// </summary>
	public static bool RaiseEvent (byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options) {
		if (!inRoom) return false;
		if (options.Receivers == ReceiverGroup.All || options.Receivers == ReceiverGroup.MasterClient && isMasterClient) OnEventCall?.Invoke(eventCode, eventContent, player.ID);
		return true;
	}

	// The pool's object comes inactive; its view is owned by this client before it wakes up.
	public static GameObject Instantiate (string prefabName, Vector3 position, Quaternion rotation, int group) {
		GameObject g = PrefabPool.Instantiate(prefabName, position, rotation);
		PhotonView view = g.GetComponent<PhotonView>();
		view.ownerId = player.ID;
		view.viewID = player.ID * 1000 + ++lastViewId;
		instantiated.Add(g);
		g.SetActive(true);
		return g;
	}

	internal static void Callback (Action<Photon.PunBehaviour> send) {
		foreach (Photon.PunBehaviour b in PlayerLoop.Live<Photon.PunBehaviour>()) send(b);
	}
}

/// <summary>The server's part, played by the host: other players join, leave and raise events.</summary>
public static class PhotonServer {
	static bool up = true;
	internal static readonly List<Room> rooms = new List<Room>();

	/// <summary>Going offline drops the connection and the room, and refuses new connections.</summary>
	public static bool online {
		get => up;
		set {
			up = value;
			if (up || !PhotonNetwork.connected) return;
			PhotonNetwork.connected = false;
			Drop();
			PhotonNetwork.Callback(b => b.OnDisconnectedFromPhoton());
		}
	}

	internal static void Drop () {
		Room r = PhotonNetwork.room;
		PhotonNetwork.room = null;
		if (r == null) return;
		r.players.Remove(PhotonNetwork.player);
		if (r.players.Count == 0) rooms.Remove(r);
	}

	public static PhotonPlayer Join () {
		Room r = PhotonNetwork.room;
		if (r == null || !r.open) return null;
		PhotonPlayer p = new PhotonPlayer { ID = ++r.lastId };
		r.players.Add(p);
		PhotonNetwork.Callback(b => b.OnPhotonPlayerConnected(p));
		return p;
	}

	public static void Leave (PhotonPlayer p) {
		if (PhotonNetwork.room?.players.Remove(p) == true) PhotonNetwork.Callback(b => b.OnPhotonPlayerDisconnected(p));
	}

	public static void RaiseEvent (PhotonPlayer sender, byte eventCode, object content) {
		if (PhotonNetwork.room?.players.Contains(sender) == true) PhotonNetwork.OnEventCall?.Invoke(eventCode, content, sender.ID);
	}

	/// <summary>Back online with no rooms, connections or event listeners.</summary>
	public static void Reset () {
		up = true;
		rooms.Clear();
		PhotonNetwork.connected = false;
		PhotonNetwork.room = null;
		PhotonNetwork.OnEventCall = null;
		PhotonNetwork.instantiated.Clear();
	}
}
