using System.ComponentModel;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// This is a helper component to "Auto Connect" LAN games.
/// <para>When this component is on a NetworkManager game object in a scene, it will automatically connect clients to servers as soon as it can. This can be handy for testing. For example, you can open one window as a client and another window as a server, and then test your networked project just by running those windows. If you make a build, then you could run that build as a server, and then run the app in the Editor as a client in order to test.</para>
/// </summary>
[RequireComponent(typeof(NetworkManager))]
[EditorBrowsable(EditorBrowsableState.Never)]
public class AutoConnect : MonoBehaviour
{
    NetworkManager manager;

    bool isEditor;
    void Start()
    {
        manager = GetComponent<NetworkManager>();
        isEditor = Application.isEditor;
    }

    void Update()
    {
        if (!NetworkClient.active && !NetworkServer.active && isEditor)
            manager.StartHost();
        // These checks run every frame, so whenever neither client nor server is active, another
        // start is attempted.
        if (!NetworkClient.active && !NetworkServer.active && !isEditor)
            manager.StartClient();
        // This logic is very simple - once we have a connection to a server, we need
        // to add a player and set the ready state on the client. If this condition is 
        // removed, the client would reconnect each time the AutoConnect object is active
        // and the Update() function runs.
        if (NetworkClient.active && !ClientScene.ready && manager.client.connection != null)
        {
            // The client must be ready before AddPlayer, and AddPlayer runs only while there is no
            // local player, so none is added twice.
            ClientScene.Ready(manager.client.connection);

            // Add a player that uses the default player prefab on the NetworkManager object.
            if (ClientScene.localPlayers.Count == 0)
                ClientScene.AddPlayer(0);
        }
        // Once ready, the component turns itself off, and no further start attempts are made.
        if (ClientScene.ready)
            this.enabled = false;
    }
}
