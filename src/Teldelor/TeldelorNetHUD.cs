/*
 * Draws an IMGUI panel that either starts networking or stops it. `_started` selects the view.
 * Before a start, the panel offers Host, IP and port fields, and Connect. After a start, only
 * Disconnect is shown, which calls StopHost and returns to the first view.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace Teldelor {
	// HUD class used with Networked Multiplayer Project
	// Simple HUD which binds to host/client buttons
	public class TeldelorNetHUD : MonoBehaviour {

		public string IpAddress;
		public string Port;
		public float GuiOffset;
        public NetworkManager manager;

		bool _started;

		public void Start () {
			_started = false;

		}

		public void OnGUI()	{
			GUILayout.Space (GuiOffset);

			if (!_started) {
				if(GUILayout.Button("Host")) {
					_started = true;
					manager.networkPort = int.Parse (Port);

					manager.StartHost();
				}

				GUILayout.Space(25);

				IpAddress = GUILayout.TextField(IpAddress, GUILayout.Width(100));
				// The field caps input at 5 characters, enough for the largest port, 65535.
				Port = GUILayout.TextField (Port, 5);

				if(GUILayout.Button("Connect")) {
					_started = true;
					manager.networkAddress = IpAddress;
					manager.networkPort = int.Parse (Port);

					manager.StartClient();
				}
			} else {
				if(GUILayout.Button("Disconnect")) {
					_started = false;
					manager.StopHost();
				}
			}

		}

	}
}
