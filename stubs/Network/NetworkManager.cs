// Stand-in for UNet's NetworkManager, NetworkServer, NetworkClient, ClientScene and NetworkConnection:
// one process is host and client, only this machine can be reached, and no socket is ever opened.
using System.Collections.Generic;
using UnityEngine.Networking.Match;

namespace UnityEngine.Networking
{
    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton;
        public string networkAddress = "localhost";
        public int networkPort = 7777;
        public GameObject playerPrefab;
        public bool autoCreatePlayer = true;
        public bool dontDestroyOnLoad = true;
        public NetworkClient client;
        public NetworkMatch matchMaker;

        void Awake()
        {
            if (singleton == this) return;
            if (!dontDestroyOnLoad) { singleton = this; return; }
            if (singleton) { Destroy(gameObject); return; } // as Unity: the duplicate manager is not used
            singleton = this;
            DontDestroyOnLoad(gameObject);
        }

        public NetworkClient StartHost() => StartServer() ? Connect() : null;

        public bool StartServer()
        {
            if (NetworkServer.active) { Debug.LogError("StartServer: a server is already running in this process"); return false; }
            NetworkServer.active = true;
            NetworkServer.host = this;
            return true;
        }

        /// <summary>Connects to networkAddress, which must be this machine; a server running in this
        /// process accepts at once, otherwise the connection stays pending (nothing answers).</summary>
        public NetworkClient StartClient()
        {
            string address = (networkAddress ?? "").Trim();
            if (address != "localhost" && address != "127.0.0.1" && address != "::1")
            {
                Debug.LogError("StartClient: cannot connect to '" + address + "': only this machine (localhost) can be reached");
                return null;
            }
            return Connect();
        }

        NetworkClient Connect()
        {
            // ClientScene is one per process, so there is one client at a time.
            if (NetworkClient.current != null) NetworkClient.current.manager.StopClient();
            client = new NetworkClient(this, networkAddress);
            NetworkClient.current = client;
            NetworkClient.active = true;
            if (!NetworkServer.active) return client;
            client.connection.isConnected = true;
            ClientScene.Ready(client.connection);
            if (autoCreatePlayer) ClientScene.AddPlayer(0);
            return client;
        }

        public void StopHost() { StopServer(); StopClient(); }

        public void StopServer()
        {
            if (!NetworkServer.active) return;
            NetworkServer.active = false;
            NetworkServer.host = null;
            foreach (var player in NetworkServer.players) NetworkServer.Unspawn(player);
            NetworkServer.players.Clear();
            // The client connected to this server loses its connection, and its manager stops it.
            var c = NetworkClient.current;
            if (c != null && c.isConnected) c.manager.StopClient();
        }

        public void StopClient()
        {
            if (client == null) return;
            ClientScene.Clear();
            client.connection.isConnected = false;
            if (NetworkClient.current == client) { NetworkClient.current = null; NetworkClient.active = false; }
            client = null;
        }

        /// <summary>The server's part of AddPlayer: the player prefab at the origin (src places no NetworkStartPosition).</summary>
        internal bool AddPlayerFor(NetworkConnection conn, short playerControllerId)
        {
            if (playerPrefab == null) { Debug.LogError("The PlayerPrefab is empty on the NetworkManager. Please setup a PlayerPrefab object."); return false; }
            if (playerPrefab.GetComponent<NetworkIdentity>() == null) { Debug.LogError("The PlayerPrefab does not have a NetworkIdentity. Please add a NetworkIdentity to the player prefab."); return false; }
            var player = Instantiate(playerPrefab, Vector3.zero, Quaternion.identity);
            NetworkServer.players.Add(player);
            var identity = player.GetComponent<NetworkIdentity>();
            identity.netId = new NetworkInstanceId(++NetworkServer.lastNetId);
            identity.isServer = identity.isClient = identity.isLocalPlayer = identity.hasAuthority = true;
            ClientScene.localPlayers.Add(new PlayerController { playerControllerId = playerControllerId, gameObject = player });
            var behaviours = player.GetComponents<NetworkBehaviour>();
            foreach (var message in new[] { "OnStartServer", "PreStartClient", "OnStartClient", "OnStartLocalPlayer" })
                foreach (var b in behaviours) EngineHost.Call(b, message);
            return true;
        }

        internal static void ResetAll()
        {
            singleton = null;
            NetworkServer.active = NetworkClient.active = false;
            NetworkServer.host = null; NetworkServer.players.Clear(); NetworkServer.lastNetId = 0;
            NetworkClient.current = null;
            ClientScene.Clear();
        }
    }

    public sealed class NetworkServer
    {
        public static bool active { get; internal set; }
        internal static NetworkManager host;
        internal static readonly List<GameObject> players = new List<GameObject>();
        internal static uint lastNetId;

        internal static void Unspawn(GameObject player)
        {
            if (!player) return;
            var identity = player.GetComponent<NetworkIdentity>();
            if (identity) identity.isServer = identity.isClient = identity.isLocalPlayer = identity.hasAuthority = false;
            Object.Destroy(player);
        }
    }

    public class NetworkClient
    {
        public static bool active { get; internal set; }
        internal static NetworkClient current;
        internal readonly NetworkManager manager;
        public NetworkConnection connection { get; }
        public bool isConnected => connection.isConnected;

        internal NetworkClient(NetworkManager manager, string address)
        {
            this.manager = manager;
            connection = new NetworkConnection { address = address };
        }
    }

    public class NetworkConnection
    {
        public string address;
        public bool isReady;
        public bool isConnected { get; internal set; }
    }

    public class PlayerController
    {
        public short playerControllerId = -1;
        public GameObject gameObject;
    }

    public class ClientScene
    {
        public static bool ready { get; private set; }
        public static NetworkConnection readyConnection { get; private set; }
        public static List<PlayerController> localPlayers { get; } = new List<PlayerController>();

        public static bool Ready(NetworkConnection conn)
        {
            if (ready) { Debug.LogError("A connection has already been set as ready. There can only be one."); return false; }
            if (conn == null) { Debug.LogError("Ready() called with invalid connection object: conn=null"); return false; }
            ready = true;
            readyConnection = conn;
            conn.isReady = true;
            return true;
        }

        /// <summary>Asks the server in this process for a player; with no server there is no answer.</summary>
        public static bool AddPlayer(short playerControllerId)
        {
            if (readyConnection == null) { Debug.LogError("Must call AddPlayer() with a connection the first time to become ready."); return false; }
            if (localPlayers.Exists(p => p.playerControllerId == playerControllerId && p.gameObject))
            {
                Debug.LogError("ClientScene::AddPlayer: playerControllerId of " + playerControllerId + " already in use.");
                return false;
            }
            // With no connected server in this process, this returns false and nothing is asked
            // for, whereas UNet sends the request over the connection and returns true.
            if (!readyConnection.isConnected || NetworkServer.host == null) return false;
            return NetworkServer.host.AddPlayerFor(readyConnection, playerControllerId);
        }

        internal static void Clear()
        {
            foreach (var p in localPlayers) NetworkServer.Unspawn(p.gameObject);
            localPlayers.Clear();
            if (readyConnection != null) readyConnection.isReady = false;
            readyConnection = null;
            ready = false;
        }
    }
}

namespace UnityEngine.Networking.Match
{
    /// <summary>The matchmaker: never created here (there is no matchmaking service), so matchMaker stays null.</summary>
    public class NetworkMatch : MonoBehaviour { }
}
