/*
 * Gives keyboard control of the NetworkManager on the same object. When nothing is running and no
 * matchmaker is set, S starts a server, H a host and C a client, and X stops a running host.
 * `showGUI` gates all of these keys. The "Quitvm" button clears it and hides "Event", and the flag
 * comes back, with the host stopped, once an object named "Event" is found again.
 */
using System.ComponentModel;

namespace UnityEngine.Networking
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [AddComponentMenu("Network/NetworkManagerHUD")]
    [RequireComponent(typeof(NetworkManager))]
    public class NetworkManagerHUD : MonoBehaviour
    {
        public NetworkManager manager;
       public GUIStyle styleknop;
        public bool showGUI = true;
        public bool rus;
        [SerializeField] public int offsetX;
        [SerializeField] public int offsetY;
        bool showServer = false;

        void Start()

        {
            // A stored value of 1 sets `rus` and 2 clears it. Any other value leaves the
            // serialized setting in place, including 0, which is returned when the key is missing.
            if (PlayerPrefs.GetInt("Lan:") == 1) { rus = true; }
            if (PlayerPrefs.GetInt("Lan:") == 2) { rus = false; }
        }


        void Awake()
        {
            // Awake runs before Start and replaces any inspector-assigned manager with the
            // required component on this object.
            manager = GetComponent<NetworkManager>();
        }
        
        void Update()
        {
            // Find only sees active objects, so this fires once "Event" is active again after
            // "Quitvm" deactivated it.
            if (!showGUI && GameObject.Find("Event"))
            {
                showGUI = true;
                manager.StopHost();
            }
            if (CnControls.CnInputManager.GetButtonDown("Quitvm"))
            {
               
                    showGUI = false;
                    GameObject.Find("Event").SetActive(false);
            }

            if (!showGUI)
                return;

            if (!NetworkClient.active && !NetworkServer.active && manager.matchMaker == null)
            {
                if (UnityEngine.Input.GetKeyDown(KeyCode.S))
                {
                    manager.StartServer();
                }

                if (UnityEngine.Input.GetKeyDown(KeyCode.H))
                {
                    manager.StartHost();
                }

                if (UnityEngine.Input.GetKeyDown(KeyCode.C))
                {
                    manager.StartClient();
                }
            }
            

            // With both server and client active this instance is a host, so X stops both sides
            // together.
            if (NetworkServer.active && NetworkClient.active)
            {
                if (UnityEngine.Input.GetKeyDown(KeyCode.X))
                {
                    manager.StopHost();
                }
            }

        }
       
    }
}
