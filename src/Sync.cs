/*
 * Turns on NetworkAnimator auto-send for the animator parameters at indices 0 to 3. This happens
 * both when the local player starts and before each client instance starts.
 */
using UnityEngine;
using UnityEngine.Networking;


public class Sync : NetworkBehaviour {

    // Use this for initialization

    public override void OnStartLocalPlayer()
    {
        GetComponent<NetworkAnimator>().SetParameterAutoSend(0, true);
        GetComponent<NetworkAnimator>().SetParameterAutoSend(1, true);
        GetComponent<NetworkAnimator>().SetParameterAutoSend(2, true);
        GetComponent<NetworkAnimator>().SetParameterAutoSend(3, true);
    }

    /// <summary>
    /// This also runs for copies the client does not own, so those copies get the same four
    /// parameters set to auto-send.
    /// </summary>
    public override void PreStartClient()
    {
        GetComponent<NetworkAnimator>().SetParameterAutoSend(0, true);
        GetComponent<NetworkAnimator>().SetParameterAutoSend(1, true);
        GetComponent<NetworkAnimator>().SetParameterAutoSend(2, true);
        GetComponent<NetworkAnimator>().SetParameterAutoSend(3, true);
    }
}
