// Stand-in for Mirror: one process plays every seat. The host's server and every client are local
// connections of this process; commands and client RPCs are plain method calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Mirror
{
    public interface NetworkMessage
    {
    }

    public class SyncVarAttribute : Attribute
    {
        public string hook;
    }

    public class CommandAttribute : Attribute
    {
    }

    public class ClientRpcAttribute : Attribute
    {
    }

    public class NetworkConnectionToClient
    {
        public int connectionId;
        internal GameObject player;
    }

    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton;
        internal static bool active;
        internal static readonly List<NetworkConnectionToClient> connections = new List<NetworkConnectionToClient>();

        public string networkAddress = "localhost";
        public string onlineScene;
        public GameObject playerPrefab;

        public int numPlayers => connections.Count(c => c.player != null);

        /// <summary>
        /// Awake only sets singleton. Unlike Mirror's NetworkManager, nothing here keeps the object
        /// across scene loads or destroys a second manager.
        /// </summary>
        void Awake() => singleton = this;

        public void StartHost()
        {
            active = true;
            ServerChangeScene(onlineScene);
            Connect();
        }

        public void StartClient()
        {
            if (active)
                Connect();
            else
                Debug.Log($"No server runs in this process: the client can't connect to {networkAddress}");
        }

        void Connect()
        {
            var conn = new NetworkConnectionToClient { connectionId = connections.Count };
            connections.Add(conn);
            OnServerConnect(conn);
            OnServerAddPlayer(conn);
        }

        public void StopHost()
        {
            active = false;
            StopClient();
        }

        public void StopClient()
        {
            // Every connection's player is destroyed and every connection dropped, where Mirror's
            // StopClient stops only the local client.
            connections.ForEach(c => Destroy(c.player));
            connections.Clear();
        }

        public virtual void OnServerConnect(NetworkConnectionToClient conn)
        {
        }

        public virtual void OnServerAddPlayer(NetworkConnectionToClient conn)
        {
        }

        public virtual void ServerChangeScene(string newSceneName) => Engine.LoadScene(newSceneName);

        internal static void Spawn(GameObject prefab, NetworkConnectionToClient conn)
        {
            conn.player = Instantiate(prefab, Vector3.zero, Quaternion.identity, null);
            conn.player.components.OfType<NetworkBehaviour>().ToList().ForEach(b => b.Record());
        }
    }

    public class NetworkRoomManager : NetworkManager
    {
        public NetworkRoomPlayer roomPlayerPrefab;
        public string GameplayScene;
        public bool allPlayersReady;

        public override void OnServerAddPlayer(NetworkConnectionToClient conn) => OnRoomServerAddPlayer(conn);

        public virtual void OnRoomServerAddPlayer(NetworkConnectionToClient conn) => Spawn(roomPlayerPrefab.gameObject, conn);

        public virtual void OnRoomServerPlayersReady()
        {
        }

        public virtual void OnRoomServerSceneChanged(string sceneName)
        {
        }

        public override void ServerChangeScene(string newSceneName)
        {
            base.ServerChangeScene(newSceneName);
            if (newSceneName == GameplayScene)
                connections.ForEach(conn => Spawn(playerPrefab, conn));
            OnRoomServerSceneChanged(newSceneName);
        }
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        Dictionary<FieldInfo, object> syncVars;

        public bool isServer => Synced(NetworkManager.active);
        public bool isClientOnly => !isServer;
        /// <summary>
        /// Any object owned by any connection counts as local here, since one process plays every
        /// seat; in Mirror only the local client's player does.
        /// </summary>
        public bool isLocalPlayer => connectionToClient != null;
        public bool hasAuthority => isLocalPlayer;
        public NetworkConnectionToClient connectionToClient => Synced(NetworkManager.connections.Find(c => c.player == gameObject));

        internal void Record()
        {
            syncVars = GetType().GetFields(Engine.Fields).Where(f => f.IsDefined(typeof(SyncVarAttribute))).ToDictionary(f => f, f => f.GetValue(this));
        }

        // With no weaver, a SyncVar's hook runs when one of the members above is read after its field
        // changed, and at the end of the frame.
        T Synced<T>(T value)
        {
            foreach (var f in syncVars.Keys.ToList())
            {
                object old = syncVars[f], now = f.GetValue(this);
                if (Equals(old, now))
                    continue;
                syncVars[f] = now;
                string hook = f.GetCustomAttribute<SyncVarAttribute>().hook;
                if (hook != null)
                    f.DeclaringType.GetMethod(hook, Engine.Fields).Invoke(this, new[] { old, now });
            }
            return value;
        }

        void LateUpdate() => Synced(0);
    }

    public class NetworkRoomPlayer : NetworkBehaviour
    {
        [SyncVar(hook = nameof(ReadyStateChanged))]
        public bool readyToBegin;

        public virtual void ReadyStateChanged(bool oldReadyState, bool newReadyState)
        {
        }

        [Command]
        public void CmdChangeReadyState(bool readyState)
        {
            readyToBegin = readyState;
            var room = (NetworkRoomManager)NetworkManager.singleton;
            // No minimum player count is checked here, unlike Mirror's room manager.
            room.allPlayersReady = FindObjectsOfType<NetworkRoomPlayer>().All(p => p.readyToBegin);
            if (room.allPlayersReady)
                room.OnRoomServerPlayersReady();
        }
    }
}
